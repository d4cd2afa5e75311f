/*
 * Input for an SMS delivery status query. Ids has an internal setter, so only this assembly can
 * assign it, and it is null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsDeliveryStatusInputModel
{
    public string EndpointAddress { get; set; }
    public string USERNAME { get; set; }
    public string PASSWORD { get; set; }
    public List<string> Ids { get; internal set; }
}
