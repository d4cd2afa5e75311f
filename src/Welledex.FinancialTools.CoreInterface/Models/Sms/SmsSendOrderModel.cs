/*
 * Single-recipient SMS order with a Mobile field; Id starts at "0", every string is non-null and
 * both flags start false.
 */
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsSendOrderModel
{
    public string Id { get; set; } = "0";
    public string text { get; set; } = "";
    public string Mobile { get; set; } = "";
    public bool EnginRun { get; set; } = false;
    public bool SendStatus { get; set; } = false;
    public string SendId { get; set; } = "";
    public string SendString { get; set; } = "";
}
