namespace Welledex.FinancialTools.CoreInterface.Enums;

// STITransactions.Status numbers that checking an invoice writes
public enum InvoiceStatusEnum : byte
{
    /// <summary>
    /// Stored as byte; 4 and 6 also appear in SendStiEnum with other names.
    /// </summary>
    NoReference = 0,
    Sent = 1,
    UndoReference = 4,
    SentAndVerificationFailed = 5,
    NotFound = 6,
    MustResent = 8
}
