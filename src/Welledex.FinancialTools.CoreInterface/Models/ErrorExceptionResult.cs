/*
 * Result envelope that starts successful with no error type and carries a message, error type, row
 * count and errors grouped by source. The generic form adds a single Item and a list of items.
 */
using Welledex.FinancialTools.CoreInterface.Enums;

namespace Welledex.FinancialTools.CoreInterface.Models;

public class ErrorExceptionResult
{
    public bool IsSuccess { get; set; } = true;
    public string ErrorMessage { get; set; }
    public ResultErrorTypeEnum ErrorType { get; set; }
    public long TotalRowCount { get; set; }
    public Dictionary<string, List<string>> errors { get; set; } = new();

    /// <summary>
    /// Records the latest error as ErrorType and message, and appends the error's name under its
    /// source. For example, errorAdd("Invoice", KeyNotFound) gives the message "Invoice:
    /// KeyNotFound". IsSuccess is left unchanged.
    /// </summary>
    public void errorAdd(string source, ResultErrorTypeEnum errorType)
    {
        ErrorType = errorType;
        ErrorMessage = $"{source}: {errorType}";
        if (!errors.ContainsKey(source))
            errors[source] = new List<string>();
        errors[source].Add(errorType.ToString());
    }

    /// <summary>
    /// Copies status, message and type, and for each source replaces the target's list with this
    /// instance's own list object rather than a copy. TotalRowCount is not copied.
    /// </summary>
    public void HelperErrorExceptionResultInfoCopyto(ErrorExceptionResult target)
    {
        target.IsSuccess = IsSuccess;
        target.ErrorMessage = ErrorMessage;
        target.ErrorType = ErrorType;
        foreach (var error in errors)
            target.errors[error.Key] = error.Value;
    }
}

public class ErrorExceptionResult<T> : ErrorExceptionResult
{
    /// <summary>
    /// Computed once per T: Item starts as a new instance only for reference types with a public
    /// parameterless constructor, and otherwise as default, for example null for string.
    /// </summary>
    private static readonly bool ItemCanBeCreated = !typeof(T).IsValueType && typeof(T).GetConstructor(Type.EmptyTypes) != null;

    public T Item { get; set; } = ItemCanBeCreated ? Activator.CreateInstance<T>() : default;
    public List<T> ListItems { get; set; } = new();
}
