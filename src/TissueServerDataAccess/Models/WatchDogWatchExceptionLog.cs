/*
 * A logged exception and its request: time, message, method, path, query string, body, source,
 * stack trace and exception type, all kept as strings.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class WatchDogWatchExceptionLog
{
    public int Id { get; set; }

    public string EncounteredAt { get; set; }

    public string Message { get; set; }

    public string Method { get; set; }

    public string Path { get; set; }

    public string QueryString { get; set; }

    public string RequestBody { get; set; }

    public string Source { get; set; }

    public string StackTrace { get; set; }

    public string TypeOf { get; set; }
}
