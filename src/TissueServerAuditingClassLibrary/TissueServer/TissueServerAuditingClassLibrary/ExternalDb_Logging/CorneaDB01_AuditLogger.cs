/*
 * Writes audit entries for the main database into an external audit database's AuditLog table,
 * building each row as a dynamic object. The constructor loads appsettings.json from the
 * application base directory and reads two connection strings. The main connection is used to look
 * up the user account and the program module, and the audit connection is the target of inserts.
 * The public LogEvent and LogException overloads all pass through LogEventInternal, which builds
 * and inserts one row per AuditLogInformation entry. A row is inserted only when the
 * AuditLogging:useAuditLog setting parses as true. The module lookup depends on LogSourceName and,
 * without an explicit list, the event text depends on Ali, so set both before logging.
 */
using PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging
{
    public class CorneaDB01_AuditLogger
    {
        /// <summary>
        /// When this is null, log rows are attributed to the fixed name "System DB1" instead of the
        /// signed-in web user.
        /// </summary>
        protected readonly IHttpContextAccessor accessor;

        /// <summary>
        /// These hold the latest lookup results and are overwritten for every entry that
        /// LogEventInternal processes.
        /// </summary>
        protected IReadOnlyList<ExpandoObject> lUac;
        protected IReadOnlyList<ExpandoObject> lProgMod;

        protected CorneaBankDb1Context thisdbContext;
        protected CorneaDb01AuditContext externalAuditdbContext;
        protected string eventSource;
        public AuditLogInformation Ali { get; set; }
        private AuditLogInformation AliSafe { get; set; }

        private List<AuditLogInformation> AliCombined { get; set; }

        protected IConfigurationRoot configuration { get; set; }
        protected string thisConnString = "";
        protected string externalConnString = "";
        /// <summary>
        /// Runs the parameterized lookup queries and returns each result row as an ExpandoObject.
        /// </summary>
        TableStructureKeeper tKeeper = new TableStructureKeeper();

        protected string _logSourceName = string.Empty;
        /// <summary>
        /// Maps an event resource identifier to the message text that starts each row's EventData.
        /// </summary>
        protected PublicEventMessages StrRec { get; set; } = new PublicEventMessages();

        protected string _userName = string.Empty;
        /// <summary>
        /// The configuration must be loaded before the connection strings are read. If either key
        /// is missing, the indexer returns null and ToString throws, so construction fails.
        /// </summary>
        public CorneaDB01_AuditLogger(IHttpContextAccessor accessor)
        {
            this.accessor = accessor;
            thisdbContext = new CorneaBankDb1Context();
            externalAuditdbContext = new CorneaDb01AuditContext();
            // This is the runtime type name, so a derived class reports its own name.
            eventSource = this.GetType().Name;

            setConfiguration();
            thisConnString = configuration.GetSection("ConnectionStrings")["CorneaDB1Connection"].ToString();
            externalConnString = configuration.GetSection("ConnectionStrings")["CorneaDB01_Audit"].ToString();

        }
        public void setConfiguration()
        {
            string startupPath = System.AppDomain.CurrentDomain.BaseDirectory;
            // The file is not registered as optional, so a missing appsettings.json makes Build
            // throw.
            configuration = new ConfigurationBuilder().SetBasePath(startupPath).
            AddJsonFile(Path.Combine(startupPath, "appsettings.json")).Build();
        }

        /// <summary>
        /// This is write-only. The value is the ModuleName used in the ProgramModules lookup, and
        /// it also replaces each row's ModuleName just before insert.
        /// </summary>
        public string LogSourceName
        {
            set { _logSourceName = value; }
        }

        /// <summary>
        /// Returns the AuditLogEntryGuid of the last entry processed. The result is null when
        /// logging is disabled or the last insert threw. Lookup failures are not caught here; only
        /// the finally block runs, so they reach the caller.
        /// </summary>
        private Guid? LogEventInternal(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string DataChangeRecord, string Ip, string Username, Guid? correlationId = null, List<AuditLogInformation> aliCombined = null)
        {

            string webAppUserName;
            Guid? returnValue = null;
            int thisLoggedOneUserId;
            int thisProgModuleId = -1;
            PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary.DynamicTableWriter dtw = new PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary.DynamicTableWriter(externalConnString);
            SqlConnection conn = new SqlConnection(thisConnString);

            try
            {
                using (SqlConnection cn = new SqlConnection(externalConnString))
                {
                    // With no explicit list, only the current Ali entry is logged.
                    if(aliCombined == null)
                    {
                        aliCombined = new List<AuditLogInformation>();
                        aliCombined.Add(this.Ali);
                    }

                    if (accessor != null)
                    {
                        webAppUserName = accessor.HttpContext.User.Identity.Name;
                    }
                    else
                    {
                        webAppUserName = "System DB1";
                    }

                   foreach(AuditLogInformation a in aliCombined)
                    {
                        Ali = new AuditLogInformation();
                        Ali = a;
                        // Finds the account whose LogonName equals the web user name. If several
                        // match, the lowest Id wins.
                        lUac = tKeeper.QueryAsExpando(thisConnString, "SELECT TOP (1) * FROM dbo.UserAccounts WHERE LogonName = @LogonName ORDER BY Id"
                        , p => p.Add("@LogonName", System.Data.SqlDbType.NVarChar, 256).Value = webAppUserName);
                        // When there is no match this is null, which later selects the -100 user
                        // fallback.
                        ExpandoObject oUac = (lUac != null && lUac.Count > 0) ? lUac[0] : null;


                        lProgMod = tKeeper.QueryAsExpando(thisConnString, "SELECT TOP (1) * FROM dbo.ProgramModules WHERE ModuleName = @ModuleName ORDER BY Id"
                            , p => p.Add("@ModuleName", System.Data.SqlDbType.NVarChar, 50).Value = _logSourceName);

                        {


                            // The module id is declared outside the loop. Once found, it stays set
                            // for the remaining entries, but the lookup still runs each time.
                            if (lProgMod != null && lProgMod.Count() > 0)
                            {
                                ExpandoObject oProgMod = lProgMod[0];
                                if (oProgMod != null)
                                {
                                    thisProgModuleId = oProgMod.GetOrDefault<int>("Id", 0);
                                }
                            }


                            string convertStringArrayToString = "";
                            // Each detail string is wrapped in spaces and appended to
                            // InformationDetail, so ["a","b"] adds " a  b ". This mutates the
                            // caller's entry, so logging the same entry again appends the details
                            // a second time.
                            if(Ali.InformationDetails != null)
                            { 
                                foreach (string s in Ali.InformationDetails)
                                {
                                    convertStringArrayToString += " " + s + " ";
                                }
                                Ali.InformationDetail += convertStringArrayToString;
                            }


                            dynamic outputColumn = new System.Dynamic.ExpandoObject();
                            outputColumn.EventId = EventId;
                            outputColumn.Severity = (int)Severity;
                            outputColumn.AuditLogEntryGuid = Guid.NewGuid();
                            outputColumn.Timestamp = DateTime.Now;
                            // For example, message "Saved", detail " x" and record 12 give "Saved
                            // x 12".
                            outputColumn.EventData = StrRec.GetString(EventResourceIdentifier) + Ali.InformationDetail + " " + Ali.RecordNumber;
                            outputColumn.ClientIpAdress = Ip;
                            outputColumn.CorrelationId = correlationId;
                            outputColumn.LoggedOnUserName = Username;
                            outputColumn.ModuleName = Ali.ModuleName;

                            // With an empty string the row has no DataChangeRecord member at all,
                            // so the writer never sees that column.
                            if (DataChangeRecord != "")
                            {
                                outputColumn.DataChangeRecord = DataChangeRecord;
                            }

                            // A matched account missing an Id column yields 0 rather than the
                            // fallback.
                            if (oUac != null && oUac.Count<KeyValuePair<string, dynamic>>() > 0)
                            {
                                thisLoggedOneUserId = oUac.GetOrDefault<int>("Id", 0);
                                outputColumn.LoggedOnUserId = thisLoggedOneUserId;

                            }
                            else
                            {
                                // -100 marks an unknown user. The web user name is appended to the
                                // text so the actor can still be identified.
                                outputColumn.LoggedOnUserId = -100;
                                outputColumn.EventData = outputColumn.EventData + " ### User Name: " + webAppUserName;

                            }

                            if (thisProgModuleId != -1)
                            {
                                outputColumn.ModuleId = thisProgModuleId;
                            }
                            else
                            {
                                // -100 likewise marks a module name that did not match any
                                // ProgramModules row.
                                outputColumn.ModuleId = -100;
                                outputColumn.EventData = outputColumn.EventData;
                            }


                            try
                            {
                                // Logging stays off unless the setting parses as a boolean true.
                                // "True" enables it, while "yes" or a missing value leaves it
                                // false.
                                bool useAuditLog = false;
                                IConfigurationSection sectionAuditLogging = configuration.GetSection("AuditLogging");
                                if (sectionAuditLogging != null)
                                {
                                    var useAuditLogString = sectionAuditLogging.GetSection("useAuditLog").Value;
                                    if (useAuditLogString != null)
                                    {
                                        bool.TryParse(useAuditLogString.ToString(), out bool uslBool);
                                        useAuditLog = uslBool;
                                    }
                                }

                                if (useAuditLog)
                                {
                                    // This overwrites the ModuleName taken from the entry, so the
                                    // stored name is always the configured log source.
                                    outputColumn.ModuleName = _logSourceName;
                                    // The writer returns the generated AuditLogEntryGuid from the
                                    // inserted row's output column.
                                    returnValue = dtw.Insert("AuditLog", outputColumn, outputColumn: "AuditLogEntryGuid");
                                }
                                else
                                {
                                    returnValue = null;
                                }
                            }
                            catch (Exception)
                            {
                                // Insert failures are swallowed, so a failed entry only shows up
                                // as a null result.
                                returnValue = null;
                            }


                        }

                    }

                }

            }
            finally
            {
                if (conn != null)
                {
                    conn.Dispose();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Copies Ali into AliSafe before logging, passes no data change record, and lets lookup
        /// exceptions reach the caller.
        /// </summary>
        public Guid? LogEvent(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string Ip, string Username, Guid? correlationid, List<AuditLogInformation> aliCombined = null)
        {
            this.AliSafe = this.Ali;
            return LogEventInternal(EventId, Severity, EventResourceIdentifier, "", Ip, Username, correlationid, aliCombined);

        }

        /// <summary>
        /// This is async void with no awaits, so the work runs synchronously.
        /// </summary>
        public async void LogEvent(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string EventText, string Ip, string Username)
        {
            try
            {
                // EventText is not forwarded, no result is returned, and any exception from
                // logging is discarded.
                LogEventInternal(EventId, Severity, EventResourceIdentifier, "", Ip, Username);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// EventData is passed as the data change record.
        /// </summary>
        public async void LogEvent(int EventId, LogEventSeverity Severity, string EventResourceIdentifier, string EventText, string EventData, string Ip, string Username)
        {
            try
            {
                // EventText is not forwarded, and any failure is discarded just as in the previous
                // overload.
                LogEventInternal(EventId, Severity, EventResourceIdentifier, EventData, Ip, Username);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Formats the exception and at most one inner exception into the data change record.
        /// Deeper inner exceptions are not included, and a null ex throws on the first line.
        /// </summary>
        public void LogException(int EventId, string EventText, Exception ex, string Ip, string Username)
        {
            string sEx = "";
            sEx += "Exception Type: " + ex.GetType().Name + "\r\n";
            sEx += "Exception Message: " + ex.Message + "\r\n";
            sEx += "Exception Source: " + ex.Source + "\r\n";
            sEx += "Exception Stack Trace: " + ex.StackTrace + "\r\n";
            if (ex.InnerException != null)
            {
                sEx += "Exception Type: " + ex.InnerException.GetType().Name + "\r\n";
                sEx += "Exception Message: " + ex.InnerException.Message + "\r\n";
                sEx += "Exception Source: " + ex.InnerException.Source + "\r\n";
                sEx += "Exception Stack Trace: " + ex.InnerException.StackTrace + "\r\n";
            }
            // EventText is used as the resource identifier for the message lookup. Unlike the void
            // overloads, exceptions from logging propagate to the caller.
            LogEventInternal(EventId, LogEventSeverity.Exception, EventText, sEx, Ip, Username);

        }
    }
}
