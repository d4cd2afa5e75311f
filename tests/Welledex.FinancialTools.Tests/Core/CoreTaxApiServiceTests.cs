/*
 * Tests how the core tax API service turns an inquiry answer (a packet type, a status and JSON
 * data) into a result model, using services resolved from the same container that start-up fills.
 * Each test opens and disposes its own service. NOT_FOUND and PENDING are expected to become a
 * single error whose code comes from the status. FAILED data is read as an error list. SUCCESS
 * data is read as a document that still fails when it holds errors.
 */
using Welledex.FinancialTools.Business.IocConfig;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models.Tax;

namespace Welledex.FinancialTools.Tests.Core;

/// <summary>Registers the Core classes in the program's one container, as start-up does.</summary>
internal static class CoreContainer
{
    /// <summary>
    /// A static constructor runs once, before the first Get, so registration happens only once
    /// however many tests resolve services.
    /// </summary>
    static CoreContainer() => CoreIocConfig.Register(WelledexCmsFactoryIocConfig.binder);

    public static T Get<T>() => CoreIocConfig.IocConfig.GetInstance<T>();
}

public class CoreTaxApiServiceTests
{
    private static InquiryObjectResultModel Process(string packetType, string status, string? data)
    {
        using var service = CoreContainer.Get<ICoreTaxApiService>();
        // The null-forgiving operator only silences the nullable warning; every test here passes a
        // non-null string, including an empty one.
        return service.ProcessTaxApiInquiryData(packetType, status, data!);
    }

    [Theory]
    [InlineData("NOT_FOUND", "NOT_FOUND")]
    [InlineData("PENDING", "0")]
    public void Not_found_and_pending_fail_with_their_code(string status, string code)
    {
        var result = Process("receive_invoice_confirm", status, "{}");

        Assert.False(result.Success);
        var error = Assert.Single(result.Error);
        Assert.Equal(code, error.code);
        Assert.Contains($"status:({status}) packetType:(receive_invoice_confirm)", error.message);
    }

    /// <summary>
    /// For receive_invoice_confirm and invoice.v01 the errors are expected under an "error"
    /// property of an object, while for any other packet type the data is the bare array.
    /// </summary>
    [Theory]
    [InlineData("receive_invoice_confirm", "{\"error\":[{\"code\":\"E1\",\"message\":\"bad\"}]}")]
    [InlineData("invoice.v01", "{\"error\":[{\"code\":\"E1\",\"message\":\"bad\"}]}")]
    [InlineData("other", "[{\"code\":\"E1\",\"message\":\"bad\"}]")]
    public void Failed_reads_the_errors_of_each_packet_type(string packetType, string data)
    {
        var result = Process(packetType, "FAILED", data);

        Assert.False(result.Success);
        var error = Assert.Single(result.Error);
        Assert.Equal(("E1", "bad"), (error.code, error.message));
    }

    [Theory]
    [InlineData("{\"confirmationReferenceId\":\"R1\",\"success\":true,\"error\":[],\"warning\":[{\"code\":\"W1\",\"message\":\"w\"}]}", true, "R1", 0, 1)]
    [InlineData("{\"confirmationReferenceId\":null,\"success\":true,\"error\":[{\"code\":\"E2\",\"message\":\"e\"}],\"warning\":[]}", false, null, 1, 0)]
    public void Success_document_is_read_and_fails_when_it_holds_errors(string data, bool success, string? referenceId, int errors, int warnings)
    {
        var result = Process("receive_invoice_confirm", "SUCCESS", data);

        Assert.Equal((success, referenceId, errors, warnings),
            (result.Success, result.ConfirmationReferenceId, result.Error.Count, result.Warning.Count));
    }

    [Fact]
    public void Empty_data_fails_with_code_400()
    {
        // Empty data is expected to be reported as a 400 error even though the status says
        // SUCCESS.
        var result = Process("receive_invoice_confirm", "SUCCESS", "");

        Assert.False(result.Success);
        Assert.Equal("400", Assert.Single(result.Error).code);
    }
}
