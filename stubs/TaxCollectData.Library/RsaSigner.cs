// Stand-in for the tax organisation's SDK (TaxCollectData.Library), which cannot be had: RSA SHA-256 signing of the token request.
#if NETFRAMEWORK
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
#else
using System.Security.Cryptography;
#endif

namespace TaxCollectData.Library.Business;

internal static class RsaSigner
{
    // key: PEM, or the bare base64 body of a PKCS#8 ("PRIVATE KEY") or PKCS#1 ("RSA PRIVATE KEY") key.
    public static byte[] Sign(string key, byte[] data)
    {
        byte[] der;
        try
        {
            der = Convert.FromBase64String(string.Concat(key.Split('\n').Select(l => l.Trim()).Where(l => !l.StartsWith("-----"))));
        }
        catch (FormatException e)
        {
            throw new TaxApiException("Tax API: the private key is neither PEM nor base64.", e);
        }
        try
        {
#if NETFRAMEWORK
            AsymmetricKeyParameter privateKey;
            try
            {
                privateKey = PrivateKeyFactory.CreateKey(der);
            }
            catch (Exception)
            {
                var k = RsaPrivateKeyStructure.GetInstance(der);
                privateKey = new RsaPrivateCrtKeyParameters(k.Modulus, k.PublicExponent, k.PrivateExponent, k.Prime1, k.Prime2, k.Exponent1, k.Exponent2, k.Coefficient);
            }
            var signer = SignerUtilities.GetSigner("SHA256withRSA");
            signer.Init(true, privateKey);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
#else
            using var rsa = RSA.Create();
            try
            {
                rsa.ImportPkcs8PrivateKey(der, out _);
            }
            catch (CryptographicException)
            {
                rsa.ImportRSAPrivateKey(der, out _);
            }
            return rsa.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
#endif
        }
        catch (Exception e) when (e is not TaxApiException)
        {
            throw new TaxApiException("Tax API: the private key is not a usable RSA key: " + e.Message, e);
        }
    }
}
