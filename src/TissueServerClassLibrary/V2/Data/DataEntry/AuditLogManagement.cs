/*
 * Reads and writes audit log entries through two classes. AuditLogManagement returns every entry
 * in the main database's AuditLogs set, newest first, with its module and logged-on user loaded.
 * CorneaDb01_AuditLogManagement works against the external audit database. It reads all entries
 * there and records new events through the base class's _auditlogger, taking the user name either
 * from the current HTTP context or from a name given at construction.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using AuditLog = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.AuditLog;
using Syncfusion.Blazor.Charts;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary;


namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    public class AuditLogManagement : TissueManagementBaseClass
    {
        public AuditLogManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }
        public List<AuditLog> RetrieveAll()
        {
            // Because of AsNoTracking, a later SaveChanges on thisdbContext does not save changes
            // made to the returned entities. The two Include calls load Module and LoggedOnUser in
            // the same query.
            return thisdbContext.AuditLogs.AsNoTracking().Include(x => x.Module).Include(x => x.LoggedOnUser).OrderByDescending(x=>x.Timestamp).ToList();
        }
    }

    //AuditLog Management for external audit database
    public class CorneaDb01_AuditLogManagement : TissueManagementBaseClass
    {
        protected IHttpContextAccessor _accessor;
        /// <summary>
        /// Each constructor sets only one of _accessor and _userName, so the other stays null.
        /// AddAuditLogEvent tests _accessor to choose between them.
        /// </summary>
        protected string _userName;

        // constructor - in this case only facilitate unauthenticated claim,
        // where we don't want/need to touch the IHttpContextAccessor
        public CorneaDb01_AuditLogManagement(string username) : base(username)
        {
            _userName = username;
        }
        public CorneaDb01_AuditLogManagement(IHttpContextAccessor accessor) : base(accessor)
        {
            _accessor = accessor;
        }

        public List<TissueServerDataAccess.AuditModels.AuditLog>? RetrieveAll()
        {
            List<TissueServerDataAccess.AuditModels.AuditLog>? retAuditLogs = null;

            try
            {
               // Any exception while reading leaves retAuditLogs null, so callers get null instead
               // of an empty list and must check for it.
               retAuditLogs = externalAuditdbContext.AuditLogs.ToList();
            }
            catch (Exception )
            {
                
            }

            return retAuditLogs;
        }   
        
        public Guid? AddAuditLogEvent(int EventId, PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging.LogEventSeverity sev, string EventResourceIdentifier, PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging.AuditLogInformation logInformation , string logText = "", Guid? correlationId = null, List<PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging.AuditLogInformation>? aliCombined = null)
        {

            string userName = "";
            string ipaddress = "";
            // Without an accessor, the name given at construction is used and ipaddress stays an
            // empty string.
            if (_accessor != null)
            {
                userName = _accessor?.HttpContext?.User.Identity.Name;

                // get remote ip address from HttpContextAccessor. Behind a proxy, the
                // forwarded headers middleware sets this from X-Forwarded-For for known proxies
                ipaddress = _accessor?.HttpContext?.Connection?.RemoteIpAddress?.ToString();
            }
            else
            {
                userName = _userName;
            }
            // LogEvent takes neither Ali nor LogSourceName as an argument, so both are set on the
            // logger before each call.
            _auditlogger.Ali = logInformation;

            _auditlogger.LogSourceName = logInformation._logSourceName;

            return  _auditlogger.LogEvent(EventId, sev, EventResourceIdentifier, ipaddress, userName, correlationId, aliCombined);


        }
    }

}
