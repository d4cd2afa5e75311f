namespace Welledex.FinancialTools.CoreInterface.Enums;

/// <summary>
/// STITransactions.Status as checking an invoice sets it.
/// </summary>
public enum InvoiceStatusEnum : byte
{
    NoReference = 0,
    Sent = 1,
    UndoReference = 4,
    SentAndVerificationFailed = 5,
    NotFound = 6,
    MustResent = 8
}
