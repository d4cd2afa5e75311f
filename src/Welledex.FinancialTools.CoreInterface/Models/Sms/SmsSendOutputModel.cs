/*
 * Result of an SMS send, with raw output, a status defaulting to false, the message id and the
 * remaining credit defaulting to zero.
 */
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsSendOutputModel
{
    public string ApiOutString { get; set; }
    public bool ApiOutStatus { get; set; } = false;
    public string Id { get; set; }
    public decimal Credit { get; set; } = 0;
}
