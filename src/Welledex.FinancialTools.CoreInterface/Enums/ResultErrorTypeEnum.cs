/*
 * Error categories stored in ErrorExceptionResult.ErrorType, where None is zero, so a new result
 * carries no error type until one is set.
 */
namespace Welledex.FinancialTools.CoreInterface.Enums;

public enum ResultErrorTypeEnum
{
    None = 0,
    Exception,
    NotFind,
    NotFoundData,
    EntityNotFound,
    KeyNotFound,
    NotApproved,
    InvoiceIdIsWrong,
    TransactionIdIsWrong,
    ShabaNumberIsWrong,
    ServiceNumberIsNull,
    SaveDbEexception,
    ProcessGetFromDbFailedTryAgainLater
}
