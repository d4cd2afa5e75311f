/*
 * Log entry for a received SMS. Only date has a public setter, and it defaults to local
 * DateTime.Now. The other fields are internal-set, and ApiOutStatus starts false.
 */
using System;
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsReciveLogModel
{
    public string ApiOutString { get; internal set; }
    public bool ApiOutStatus { get; internal set; } = false;
    public string From { get; internal set; }
    public string To { get; internal set; }
    public DateTime date { get; set; } = DateTime.Now;

    public string Id { get; internal set; }
    public string Messege { get; internal set; }
}
