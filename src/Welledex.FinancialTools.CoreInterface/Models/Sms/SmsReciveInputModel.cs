/*
 * Input for reading received SMS messages: endpoint, credentials and the receiving number.
 */
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsReciveInputModel
{
    public string EndpointAddress { get; set; }
    public string USERNAME { get; set; }
    public string PASSWORD { get; set; }
    public string Number { get; set; }
}
