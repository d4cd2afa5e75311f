/*
 * Input for sending an SMS. It holds endpoint and credentials, a sender number, a TO recipient
 * list and the text. API, API_CHANGE_ALLOW, FLASH and DATE are nullable, so each can be left
 * unset. TO is not initialized and stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;

namespace Welledex.FinancialTools.CoreInterface.Models.Sms;

public class SmsSendInputModel
{
    public string EndpointAddress { get; set; }
    public string USERNAME { get; set; }
    public string PASSWORD { get; set; }

    public string Id { get; set; }
    public string Number { get; set; }
    public List<string> TO { get; set; }
    public string TEXT { get; set; }
    public int? API { get; set; }
    public bool? API_CHANGE_ALLOW { get; set; }
    public int? FLASH { get; set; }
    public DateTime? DATE { get; set; }
}
