/*
 * Base class for the data-management classes, giving each instance its own database contexts, a
 * logger and an audit logger. The runtime type name becomes the log source. Derived classes stage
 * entity changes on thisdbContext and commit them through SaveDbChanges. SaveDbChanges first uses
 * DbChangeTracker to serialize each pending change as old and new values, then saves, then logs
 * the collected text. GetCurrentUser resolves the acting account from the HTTP context, or from a
 * fixed system account when there is no accessor.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Logging;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using Microsoft.EntityFrameworkCore;
using System.Text.Encodings.Web;
using System.Web;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using Microsoft.AspNetCore.WebUtilities;
using System.Text.Json.Serialization;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass
{
    public class TissueManagementBaseClass
    {
        protected readonly IHttpContextAccessor accessor;
        protected CorneaBankDb1Context thisdbContext;
        protected TissueConfigDbContext sysdbContext;
        protected CorneaDb01AuditContext externalAuditdbContext;
        protected string eventSource;
        protected DefaultLogger _logger;
        protected CorneaDB01_AuditLogger _auditlogger;
        /// <summary>
        /// Newline-separated JSON blocks built by DbChangeTracker, one per changed entity; null
        /// when nothing was captured.
        /// </summary>
        protected dynamic changeTrackerLog;

        public TissueManagementBaseClass(string userName)
        {
            accessor = null;
            thisdbContext = new CorneaBankDb1Context();
            sysdbContext = new TissueConfigDbContext();
            externalAuditdbContext = new CorneaDb01AuditContext();
            // GetType() gives the runtime type, so a PasswordManagement instance logs with
            // "PasswordManagement" as its source, not the base class name.
            eventSource = this.GetType().Name;
            _logger = new DefaultLogger(accessor);
            _auditlogger = new CorneaDB01_AuditLogger(accessor);
            _logger.LogSourceName = eventSource;
        }

        public TissueManagementBaseClass(IHttpContextAccessor accessor)
        {
            this.accessor = accessor;
            thisdbContext = new CorneaBankDb1Context();
            sysdbContext = new TissueConfigDbContext();
            externalAuditdbContext = new CorneaDb01AuditContext();
            eventSource = this.GetType().Name;
            _logger = new DefaultLogger(accessor);
            _auditlogger = new CorneaDB01_AuditLogger(accessor);
            _logger.LogSourceName = eventSource;
        }

        /// <summary>
        /// Unlike the other constructors, this one leaves externalAuditdbContext null. A derived
        /// call like base(accessor) binds to the one-parameter constructor above, because C#
        /// prefers an overload that needs no default arguments.
        /// </summary>
        public TissueManagementBaseClass(IHttpContextAccessor accessor, bool isNonWebSource = false)
        {
            this.accessor = accessor;
            thisdbContext = new CorneaBankDb1Context();
            sysdbContext = new TissueConfigDbContext();
            eventSource = this.GetType().Name;
            _logger = new DefaultLogger(accessor);
            _auditlogger = new CorneaDB01_AuditLogger(accessor);
            _logger.LogSourceName = eventSource;
        }

        /// <summary>
        /// Only the main context is replaced; anything still tracked by the old instance is
        /// dropped, and sysdbContext stays as it was.
        /// </summary>
        protected void ResetDbContext()
        {
            thisdbContext = new CorneaBankDb1Context();
        }

        protected int GetCurrentUser()
        {
            // Without an accessor, the caller counts as the "SYSTEM DB1" account. If no account
            // matches either name, FirstOrDefault yields null and reading Id throws
            // NullReferenceException.
            if (accessor != null)
            {
                //get the user from the controller
                var webAppUserName = this.accessor.HttpContext.User.Identity.Name;
                return (thisdbContext.UserAccounts.Where(u => u.LogonName == webAppUserName).FirstOrDefault()).Id;
            }
            return (thisdbContext.UserAccounts.Where(u => u.LogonName == "SYSTEM DB1").FirstOrDefault()).Id;
        }
        protected void SaveDbChanges(string eventMessage, int eventId)
        {
            // This order is required: after SaveChanges the entries become Unchanged and are no
            // longer found, and GetDatabaseValues would return the new row instead of the old one.
            this.DbChangeTracker();
            thisdbContext.SaveChanges();
            var logObj = this.ChangeTrackerView();
            _logger.LogDataWriteAccess(eventId, Logging.LogEventSeverity.Information, eventMessage, logObj);

        }

        protected void DbChangeTracker()
        {
            this.changeTrackerLog = null;

            // ToList snapshots the entries first, because GetDatabaseValues below queries the
            // database once for each entry while they are being enumerated.
            foreach (var e in thisdbContext.ChangeTracker.Entries().Where(e => e.State == EntityState.Modified || e.State == EntityState.Added || e.State == EntityState.Deleted).ToList())
            {
                try
                {
                    var currentAuditValues = e.CurrentValues.ToObject();
                    // For an Added entity no row exists yet, so this is null and
                    // NullValueHandling.Ignore drops OldValue from the JSON.
                    var oldObj = e.GetDatabaseValues()?.ToObject();
                    dynamic expandoObject = new System.Dynamic.ExpandoObject();
                    expandoObject.OldValue = oldObj;
                    expandoObject.NewValue = currentAuditValues;

                    var jsonSerializerSettings = new JsonSerializerSettings
                    {
                        Formatting = Formatting.Indented,
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        NullValueHandling = NullValueHandling.Ignore
                    };

                    var json = JsonConvert.SerializeObject(expandoObject, jsonSerializerSettings);
                    // Appends each entity's JSON after a newline, so three changed entities give
                    // three blocks in one string.
                    this.changeTrackerLog = this.changeTrackerLog == null ? json : this.changeTrackerLog + Environment.NewLine + json;

                }
                catch (Exception)
                {
                }

            }
        }

        protected string ChangeTrackerView()
        {
            return this.changeTrackerLog;
        }
    }
}
