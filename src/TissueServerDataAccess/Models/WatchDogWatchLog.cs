/*
 * A logged HTTP request and its response: start and end times and time spent as strings, host, IP
 * address, method, path, query, headers and bodies of both, and the integer response status.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class WatchDogWatchLog
{
    public int Id { get; set; }

    public string StartTime { get; set; }

    public string EndTime { get; set; }

    public string TimeSpent { get; set; }

    public string Host { get; set; }

    public string IpAddress { get; set; }

    public string Method { get; set; }

    public string Path { get; set; }

    public string QueryString { get; set; }

    public string RequestBody { get; set; }

    public string RequestHeaders { get; set; }

    public string ResponseBody { get; set; }

    public string ResponseHeaders { get; set; }

    public int ResponseStatus { get; set; }
}
