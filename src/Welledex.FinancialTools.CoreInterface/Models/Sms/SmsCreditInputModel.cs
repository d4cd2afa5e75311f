/*
 * Input for an SMS credit query: endpoint address plus username and password.
 */
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsCreditInputModel
{
    public string EndpointAddress { get; set; }
    public string USERNAME { get; set; }
    public string PASSWORD { get; set; }
}
