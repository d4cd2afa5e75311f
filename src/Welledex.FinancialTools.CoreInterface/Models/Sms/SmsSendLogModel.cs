/*
 * Log entry for a sent SMS. date defaults to local now, Id to "0", text, SendId and SendString to
 * empty strings, and both status flags to false. Number, TO and API have no defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsSendLogModel
{
    public DateTime date { get; set; } = DateTime.Now;
    public string Id { get; set; } = "0";
    public string Number { get; set; }
    public List<string> TO { get; set; }
    public string text { get; set; } = "";
    public int? API { get; set; }
    public bool EnginRun { get; set; } = false;
    public bool SendStatus { get; set; } = false;
    public string SendId { get; set; } = "";
    public string SendString { get; set; } = "";
}
