/*
 * Entity for one row of the AuditLog table in the audit database. Its key, column limits and
 * server defaults are set in the audit context's OnModelCreating. The two navigation properties
 * are left out of the mapping.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;

public partial class AuditLog
{
    public int Id { get; set; }

    public Guid? AuditLogEntryGuid { get; set; }

    public DateTime Timestamp { get; set; }

    public int ModuleId { get; set; }

    public string ModuleName { get; set; }

    public int? EventId { get; set; }

    public int? Severity { get; set; }

    public string? EventData { get; set; }

    public string? DataChangeRecord { get; set; }

    public int LoggedOnUserId { get; set; }

    public string? ClientIpAdress { get; set; }

    public string? LoggedOnUserName { get; set; }
    public Guid? CorrelationId { get; set; }



    /// <summary>
    /// Marked NotMapped, so EF never loads it. It starts null and holds a value only if code
    /// assigns one. The same holds for Module below.
    /// </summary>
    [NotMapped]
    public virtual UserAccount? LoggedOnUser { get; set; } = null!;

    [NotMapped]
    public virtual ProgramModule? Module { get; set; } = null!;
  
}
