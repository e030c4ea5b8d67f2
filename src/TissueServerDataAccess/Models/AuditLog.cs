/*
 * Holds one audit record with its time, module and acting user, plus optional event, severity and
 * payload text.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models
{
    public class AuditLog
    {
        public int Id { get; set; }
        public Guid? AuditLogEntryGuid { get; set; }
        public DateTime Timestamp { get; set; }
        public int ModuleId { get; set; }
        public int? EventId { get; set; }
        public int? Severity { get; set; }
        public string EventData { get;set; }
        public string DataChangeRecord { get; set; }
        /// <summary>
        /// Each int id sits beside a virtual object property for the same user or module.
        /// </summary>
        public int LoggedOnUserId { get; set; }
        public virtual UserAccount LoggedOnUser { get; set; }
        public virtual ProgramModule Module { get; set; } 

    }
}
