/*
 * Received SMS result with public setters; Date has no default, so it stays DateTime.MinValue
 * until assigned.
 */
using System;
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsReciveOutputModel
{
    public string ApiOutString { get; set; }
    public bool ApiOutStatus { get; set; } = false;
    public string From { get; set; }
    public string To { get; set; }
    public DateTime Date { get; set; }
    public string Id { get; set; }
    public string Messege { get; set; }
}
