/*
 * Outcome of processing a tax inquiry. It holds a confirmation reference id, a success flag, and
 * error and warning lists, which both start empty. ToString builds a multi-line message whose
 * heading depends on Success.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InquiryObjectResultModel
{
    public string? ConfirmationReferenceId { get; set; }
    public bool Success { get; set; }
    public List<InquiryObjectResultDetailModel> Error { get; set; } = new();
    public List<InquiryObjectResultDetailModel> Warning { get; set; } = new();
    /// <summary>
    /// Errors are listed only on failure, and warnings in both cases. For example, Success false
    /// with one error of code "E1" and message "bad", and no warnings, gives the failure sentence,
    /// a newline, the errors label, a newline and "E1 - bad".
    /// </summary>
    public override string ToString()
    {
        string message;

        if (Success)
        {
            message = $"صورت حساب با موفقیت در سامانه مودیان ثبت شد.";

            // The null checks matter because the lists have public setters and may be replaced
            // with null; an empty list adds nothing.
            if (Warning != null && Warning.Count > 0)
            {
                message += Environment.NewLine;
                message += $"هشدار ها :" + Environment.NewLine + string.Join(Environment.NewLine, Warning.Select(p => p.ToString()).ToArray());
            }

            return message;
        }
        else
        {
            message = $"صورت حساب ارسالی دارای مشکلاتی است.";

            // Errors come before warnings, and each section starts on a new line after the failure
            // sentence.
            if (Error != null && Error.Count > 0)
            {
                message += Environment.NewLine;
                message += $"خطا ها :" + Environment.NewLine + string.Join(Environment.NewLine, Error.Select(p => p.ToString()).ToArray());
            }
            if (Warning != null && Warning.Count > 0)
            {
                message += Environment.NewLine;
                message += $"هشدار ها :" + Environment.NewLine + string.Join(Environment.NewLine, Warning.Select(p => p.ToString()).ToArray());
            }

            return message;
        }
    }
}
