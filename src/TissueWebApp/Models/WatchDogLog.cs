/*
 * One log entry: the timestamp is kept as text, and the line number is nullable, so entries
 * without a source line still fit.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models
{
    public class WatchDogLog
    {
        public int Id { get; set; }
        public string EventId { get; set; }
        public string Message { get; set; }
        public string Timestamp { get; set; }
        public string CallingFrom { get; set; }
        public string CallingMethod { get; set; }
        public int? LineNumber { get; set; }
        public string LogLevel { get; set; }
    }
}
