/*
 * Entity for one log entry with event id, message, caller, optional line number and level.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class WatchDogLog
{
    public int Id { get; set; }

    public string EventId { get; set; }

    public string Message { get; set; }

    /// <summary>
    /// Stored as a string, so sorting by it compares text, not time.
    /// </summary>
    public string Timestamp { get; set; }

    public string CallingFrom { get; set; }

    public string CallingMethod { get; set; }

    public int? LineNumber { get; set; }

    public string LogLevel { get; set; }
}
