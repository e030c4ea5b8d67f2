/*
 * Writes one audit row per call. WriteAuditEvent first resolves the module name to an active
 * ProgramModule id, then maps the calling thread's logon name to a UserAccount id. Each lookup
 * opens its own context. It then fills an AuditLog and saves it through a third context. An
 * unregistered module stops the write by throwing AuditLogProgramModuleNotRegisteredException.
 */
namespace PelleNia.TissueServer.TissueServerAuditingClassLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Principal;
    using System.Threading;
    using System.Xml;
    using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

    public static class AuditEventCollector
    {
        /// <summary>
        /// The module lookup runs first, so an unknown module throws before anything is added or
        /// saved. The Id returned is read from the entity after SaveChanges, so a key assigned on
        /// insert is what callers receive.
        /// </summary>
        public static Int64 WriteAuditEvent(String Module, Int32 EventId, EventSeverity Severity, String EventData, XmlDocument DataChangeRecord)
        {
            Int32 ModuleId = GetModuleId(Module);
            Int32 UserId = GetLoggedInUserId();
            CorneaBankDb1Context dbcontext = new CorneaBankDb1Context();

            AuditLog auditLogEvent;
            auditLogEvent = new AuditLog();
            auditLogEvent.AuditLogEntryGuid = Guid.NewGuid();
            // Local clock time, not UTC.
            auditLogEvent.Timestamp = DateTime.Now;
            auditLogEvent.ModuleId = ModuleId;
            auditLogEvent.EventId = EventId;
            // Stored as the enum's underlying integer value.
            auditLogEvent.Severity = (Int32)Severity;
            auditLogEvent.EventData = EventData;
            
            auditLogEvent.LoggedOnUserId = UserId;
            // A null record leaves the column at the AuditLog default; otherwise the full XML,
            // root element included, is stored as text.
            if (DataChangeRecord != null)
                auditLogEvent.DataChangeRecord = DataChangeRecord.OuterXml;

            dbcontext.Add(auditLogEvent);
            dbcontext.SaveChanges();
            return auditLogEvent.Id;
        }

        private static Int32 GetModuleId(String Module)
        {
            try
            {
                List<ProgramModule> LModules;
                LModules = new CorneaBankDb1Context().ProgramModules.Where(x => x.ModuleName == Module && x.IsActive == true).ToList();
                // If several active rows share the name, the first one in query order is used.
                if (LModules.Count > 0)
                    return LModules[0].Id;
                else
                    throw new AuditLogProgramModuleNotRegisteredException(Module);
            }
            catch (Exception)
            {
                // Every failure, including the not-found throw above and any database error,
                // surfaces as this same exception, so the original cause is not passed on.
                throw new AuditLogProgramModuleNotRegisteredException(Module);
            }
        }

        private static Int32 GetLoggedInUserId()
        {
            // Reads the caller's thread principal without changing it, so the user recorded is
            // whoever the calling thread runs as.
            IPrincipal principal = Thread.CurrentPrincipal;
            // A missing principal, identity or name falls back to user id 1.
            if (principal != null && principal.Identity != null && principal.Identity.Name != null)
            {
                String LogonName = principal.Identity.Name;
                List<UserAccount> LUserAccounts = new CorneaBankDb1Context().UserAccounts.Where(x => x.LogonName == LogonName).ToList();
                // Only a single match is used; zero or duplicate logon names also give id 1, so
                // two accounts with the same name record the event as user 1.
                if (LUserAccounts.Count == 1)
                    return LUserAccounts[0].Id;
                else
                    return 1;
            }
            else
                return 1;
        }
    }

    public class AuditLogProgramModuleNotRegisteredException : ApplicationException
    {
        private string _moduleName;
        private string _errorMessage;

        public AuditLogProgramModuleNotRegisteredException(string moduleName)
        {
            this._moduleName = moduleName;
            this._errorMessage = "'" + moduleName + "' is not registered in the database. Event not logged.";
        }

        /// <summary>
        /// Returns the text built from the module name in the constructor.
        /// </summary>
        public override string Message
        {
            get { return this._errorMessage; }
        }
    }
}
