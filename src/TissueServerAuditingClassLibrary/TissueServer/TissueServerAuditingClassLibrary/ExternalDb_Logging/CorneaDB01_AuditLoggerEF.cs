/*
 * Builds audit log rows and saves them to a separate audit database, but only when the
 * "AuditLogging:useAuditLog" setting in appsettings.json parses as true. The LogEvent overloads
 * and LogException all go through LogEventInternal. It reads the caller's user from the HTTP
 * context and looks up that user and the module in the main database context. It then combines a
 * resource message, the shared Ali details and the record number into EventData. Ali must be
 * assigned before any log call, because LogEventInternal reads it without a null check.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using AuditLog = PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels.AuditLog;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging
{
    /// <summary>
    /// The values rise with seriousness, and the numeric value is what is stored in
    /// AuditLog.Severity.
    /// </summary>
    public enum LogEventSeverity
    {
        Exception = 2000,
        Critical = 1000,
        SecurityError = 700,
        Error = 500,
        SecurityWarning = 250,
        Warning = 200,
        SecurityInfo = 150,
        Information = 100,
        Debug = 1
    }

    public class CorneaDB01_AuditLoggerEF
    {
        protected readonly IHttpContextAccessor accessor;
        protected CorneaBankDb1Context thisdbContext;
        protected CorneaDb01AuditContext externalAuditdbContext;
        /// <summary>
        /// Shared across calls; its detail fields are read for every entry and its
        /// InformationDetail is extended in place.
        /// </summary>
        public AuditLogInformation Ali { get; set; }
        /// <summary>
        /// Resolves an event resource identifier to the text that begins EventData.
        /// </summary>
        protected PublicEventMessages StrRec { get; set; } = new PublicEventMessages();

        protected string eventSource;

        protected IConfigurationRoot configuration { get; set; }

        protected string _logSourceName = string.Empty;
        protected string _userName = string.Empty;


        public CorneaDB01_AuditLoggerEF(IHttpContextAccessor accessor)
        {
            this.accessor = accessor;
            thisdbContext = new CorneaBankDb1Context();
            externalAuditdbContext = new CorneaDb01AuditContext();
            // Holds the runtime type name, so a subclass reports its own name.
            eventSource = GetType().Name;
        }
        /// <summary>
        /// Rebuilds the configuration from disk on every call, reading appsettings.json in the
        /// application base directory.
        /// </summary>
        public void setConfiguration()
        {
            configuration = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json"))
                .Build();
        }

        /// <summary>
        /// Write-only; used both to find the ProgramModule row and as the stored ModuleName.
        /// </summary>
        public string LogSourceName { set { _logSourceName = value; } }

        private Guid? LogEventInternal(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string DataChangeRecord, string Ip, string Username, Guid? correlationId = null)
        {
            string webAppUserName;

            // Without an accessor, entries are attributed to the fixed name "System DB1".
            if (accessor != null)
            {
                webAppUserName = accessor.HttpContext.User.Identity.Name;
            }
            else
            {
                webAppUserName = "System DB1";
            }

            UserAccount user = thisdbContext.UserAccounts.Where(u => u.LogonName == webAppUserName).FirstOrDefault();
            ProgramModule module = thisdbContext.ProgramModules.Where(pm => pm.ModuleName == _logSourceName).FirstOrDefault();

            string addstr = string.Empty;
            // For example, details ["a","b"] append "a b " to Ali.InformationDetail, and that
            // change persists on Ali after this call.
            if (Ali.InformationDetails != null)
            {
                foreach (string str in Ali.InformationDetails)
                {
                    addstr = addstr + str + " ";
                }
                Ali.InformationDetail = Ali.InformationDetail + addstr;
            }
            AuditLog al = new AuditLog()
            {
                EventId = EventId,
                Severity = (int)Severity,
                AuditLogEntryGuid = Guid.NewGuid(),
                Timestamp = DateTime.Now,
                EventData = StrRec.GetString(EventResourceIdentifier) + Ali.InformationDetail + " " + Ali.RecordNumber,
                ClientIpAdress = Ip,
                CorrelationId = correlationId,
                LoggedOnUserName = Username,
                ModuleName = Ali.ModuleName
            };
            // An empty string leaves DataChangeRecord unset on the row.
            if (DataChangeRecord != "")
            {
                al.DataChangeRecord = DataChangeRecord;
            }
            if (user != null)
            {
                al.LoggedOnUserId = user.Id;
            }
            else
            {
                // -100 marks an unknown user, and the unmatched name is kept in EventData.
                al.LoggedOnUserId = -100;
                al.EventData = al.EventData + " ### User Name: " + webAppUserName;
            }
            if (module != null)
            {
                al.ModuleId = module.Id;
            }
            else
            {
                // -100 marks a module name with no ProgramModule row.
                al.ModuleId = -100;
                al.EventData = al.EventData + "";
            }
            try
            {
                // Any failure, from reading the configuration through SaveChanges, reaches the
                // catch and yields null.
                setConfiguration();
                bool useAuditLog = false;

                IConfigurationSection myData = configuration.GetSection("AuditLogging");
                if (myData != null)
                {
                    var rootsection = myData.GetSection("useAuditLog");
                    string findVal = rootsection.Value;
                    if (findVal != null)
                    {
                        bool findvalb;
                        // A value that does not parse leaves findvalb false, so logging stays off.
                        Boolean.TryParse(findVal.ToString(), out findvalb);
                        useAuditLog = findvalb;
                    }
                }
                if (useAuditLog == true)
                {

                    // Overrides the ModuleName taken from Ali just before saving.
                    al.ModuleName = _logSourceName;
                    externalAuditdbContext.AuditLogs.Add(al);
                    externalAuditdbContext.SaveChanges();
                    // Callers can pass this id as a correlationId to link later entries.
                    return al.AuditLogEntryGuid;
                }
                else
                {
                    return null;

                }
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// This is the only public overload that returns the entry id and forwards a correlation
        /// id.
        /// </summary>
        public Guid? LogEvent(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string Ip, string Username, Guid? correlationid)
        {
            return LogEventInternal(EventId, Severity, EventResourceIdentifier, "", Ip, Username, correlationid);
        }


        public void LogEvent(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string EventText, string Ip, string Username)
        {
            LogEventInternal(EventId, Severity, EventResourceIdentifier, "", Ip, Username);
        }

        /// <summary>
        /// EventData here becomes the DataChangeRecord, and EventText is not forwarded.
        /// </summary>
        public void LogEvent(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string EventText, string EventData, string Ip, string Username)
        {
            LogEventInternal(EventId, Severity, EventResourceIdentifier, EventData, Ip, Username);
        }

        /// <summary>
        /// Puts the exception's details, plus one level of inner exception, into DataChangeRecord
        /// with severity Exception. EventText is used as the resource identifier, and any result or
        /// null is discarded.
        /// </summary>
        public void LogException(int EventId, string EventText, Exception ex, string Ip, string Username)
        {
            string dataChange = "";
            dataChange += "Exception Type: " + ex.GetType().Name + "\r\n";
            dataChange += "Exception Message: " + ex.Message + "\r\n";
            dataChange += "Exception Source: " + ex.Source + "\r\n";
            dataChange += "Exception Stack Trace: " + ex.StackTrace + "\r\n";
            if (ex.InnerException != null)
            {
                dataChange += "Exception Type: " + ex.InnerException.GetType().Name + "\r\n";
                dataChange += "Exception Message: " + ex.InnerException.Message + "\r\n";
                dataChange += "Exception Source: " + ex.InnerException.Source + "\r\n";
                dataChange += "Exception Stack Trace: " + ex.InnerException.StackTrace + "\r\n";
            }
            LogEventInternal(EventId, LogEventSeverity.Exception, EventText, dataChange, Ip, Username);
        }

    }


}
