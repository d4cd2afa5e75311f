namespace Welledex.FinancialTools.CoreInterface.Enums;

// STITransactions.Status numbers that sending an invoice writes
public enum SendStiEnum : byte
{
    /// <summary>
    /// Same Status column numbers; 4 and 6 overlap InvoiceStatusEnum with other meanings.
    /// </summary>
    Error = 2,
    BatchInvoiceSendSuccessful = 4,
    ResendInvoice = 6,
    ResendInvoiceError = 7,
    ErrorInSendInvalidationInvoices = 20
}
