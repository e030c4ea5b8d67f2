/*
 * One log entry: the rendered message and its template, optional level text, time, optional
 * exception and properties text, and optional user and event ids.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class LogEvent
{
    public long Id { get; set; }

    public string Message { get; set; } = null!;

    public string MessageTemplate { get; set; } = null!;

    public string? LogLevel { get; set; }

    public DateTime TimeStamp { get; set; }

    public string? Exception { get; set; }

    public string? Properties { get; set; }

    public int? LoggedOnUserId { get; set; }

    public int? EventId { get; set; }
}
