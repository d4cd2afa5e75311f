/*
 * Result of an SMS credit query; status defaults to false and credit to zero.
 */
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsCreditOutputModel
{
    public string ApiOutString { get; set; }
    public bool ApiOutStatus { get; set; } = false;
    public decimal Credit { get; set; } = 0;
}
