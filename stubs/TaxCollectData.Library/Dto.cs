// Stand-in for the tax organisation's SDK (TaxCollectData.Library), which cannot be had: configuration, transfer and wire types.
namespace TaxCollectData.Library
{
    public class TaxApiException : Exception
    {
        public TaxApiException(string message, Exception? inner = null) : base(message, inner) { }
    }
}

namespace TaxCollectData.Library.Enums
{
    public enum ClientType { Client, Standard, SelfTsp, TceRegisterInvoice, EndPoint, Pyramid }
}

namespace TaxCollectData.Library.Dto.Config
{
    public class SignatoryConfig
    {
        // privateKey: PEM, or the bare base64 body of a PKCS#8 or PKCS#1 RSA key. The certificate is not used.
        public SignatoryConfig(string privateKey, string? certificate = null) => PrivateKey = privateKey;
        public string PrivateKey { get; }
    }
}

namespace TaxCollectData.Library.Dto.Properties
{
    using TaxCollectData.Library.Enums;

    public class NormalProperties
    {
        public NormalProperties(ClientType clientType = ClientType.Client, string? apiVersion = null)
        {
            ClientType = clientType;
            ApiVersion = apiVersion;
        }

        public ClientType ClientType { get; }
        public string? ApiVersion { get; }
    }
}

namespace TaxCollectData.Library.Dto
{
    public class HttpResponse<T>
    {
        public HttpResponse(int status, T body)
        {
            Status = status;
            Body = body;
        }

        public int Status { get; }
        public T Body { get; }
    }
}

namespace TaxCollectData.Library.Dto.Transfer
{
    public class AsyncResponseModel
    {
        public long Timestamp { get; set; }
        public List<PacketResponse> Result { get; set; } = new();
        public List<ErrorModel> Errors { get; set; } = new();
    }

    public class PacketResponse
    {
        public string? Uid { get; set; }
        public string? ReferenceNumber { get; set; }
        public override string ToString() => $"uid: {Uid}, referenceNumber: {ReferenceNumber}";
    }

    public class ErrorModel
    {
        public string? Code { get; set; }
        public string? Message { get; set; }
    }
}

namespace TaxCollectData.Library.Dto.PacketDtos
{
    // Body of POST token: the client signs CanonicalPayload (UTF-8) with RSA SHA-256 PKCS#1 v1.5, base64 in Signature.
    public class TokenRequestPacket
    {
        public string? MemoryId { get; set; }
        public long Timestamp { get; set; }
        public string? Signature { get; set; }
        public string CanonicalPayload() => $"memoryId={MemoryId}&timestamp={Timestamp}";
    }
}
