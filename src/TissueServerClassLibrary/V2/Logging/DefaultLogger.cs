/*
 * Writes one LogEvents row per call through a new context of its own, disposed afterwards. Logging
 * therefore neither joins nor depends on the caller's pending changes. The three public methods
 * differ only in what fills Exception and Properties. LogSourceName, once set, goes into
 * MessageTemplate for every later entry of the instance.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Logging
{
    /// <summary>
    /// Writes application events to the main database's LogEvents table. The source name goes into
    /// MessageTemplate; the user is looked up by the accessor's user name and stays null when unknown.
    /// </summary>
    public class DefaultLogger
    {
        protected readonly IHttpContextAccessor accessor;
        protected string _logSourceName = string.Empty;

        public DefaultLogger(IHttpContextAccessor accessor)
        {
            this.accessor = accessor;
        }

        /// <summary>
        /// Write-only; changing it affects only entries written afterwards.
        /// </summary>
        public string LogSourceName { set { _logSourceName = value; } }

        public void LogDataWriteAccess(int eventId, LogEventSeverity severity, string eventMessage, string dataChangeJson)
        {
            WriteLogEvent(eventId, severity, eventMessage, null, dataChangeJson);
        }

        public void LogEvent(int eventId, LogEventSeverity severity, string message)
        {
            WriteLogEvent(eventId, severity, message, null, null);
        }

        public void LogException(int eventId, string message, Exception ex)
        {
            // The full ToString of the exception is stored, which includes its stack trace and
            // inner exceptions.
            WriteLogEvent(eventId, LogEventSeverity.Exception, message, ex.ToString(), null);
        }

        private void WriteLogEvent(int eventId, LogEventSeverity severity, string message, string exception, string properties)
        {
            using var dbContext = new CorneaBankDb1Context();
            // Each null-conditional step lets logging run without a request or signed-in identity.
            string userName = accessor?.HttpContext?.User?.Identity?.Name;
            // The (int?) cast makes FirstOrDefault give null rather than 0 when no account has
            // this name.
            dbContext.LogEvents.Add(new LogEvent
            {
                EventId = eventId,
                LogLevel = severity.ToString(),
                Message = message,
                MessageTemplate = _logSourceName,
                TimeStamp = DateTime.Now,
                Exception = exception,
                Properties = properties,
                LoggedOnUserId = dbContext.UserAccounts.Where(u => u.LogonName == userName).Select(u => (int?)u.Id).FirstOrDefault()
            });
            dbContext.SaveChanges();
        }
    }
}
