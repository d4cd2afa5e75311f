/*
 * Result of a delivery status query. Every setter is internal, so only this assembly can fill it,
 * and ApiOutStatus defaults to false.
 */
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsDeliveryStatusOutputModel
{
    public string ApiOutString { get; internal set; }
    public bool ApiOutStatus { get; internal set; } = false;
    public string ApiExit { get; internal set; }
    public string SendID { get; internal set; }
    public int Status { get; internal set; }
}
