/*
 * One stored log entry: rendered message, optional template, level as text, time, optional
 * exception text and properties, and optional user id and event id.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class LogEvent
{
    public long Id { get; set; }

    public string Message { get; set; } = null!;

    public string? MessageTemplate { get; set; }

    public string LogLevel { get; set; } = null!;

    public DateTime TimeStamp { get; set; }

    public string? Exception { get; set; }

    public string? Properties { get; set; }

    public int? LoggedOnUserId { get; set; }

    public int? EventId { get; set; }
}
