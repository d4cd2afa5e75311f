namespace Welledex.FinancialTools.CoreInterface.Enums;

/// <summary>
/// STITransactions.Status as sending an invoice sets it.
/// </summary>
public enum SendStiEnum : byte
{
    Error = 2,
    BatchInvoiceSendSuccessful = 4,
    ResendInvoice = 6,
    ResendInvoiceError = 7,
    ErrorInSendInvalidationInvoices = 20
}
