/*
 * Names a program module with an optional active flag and lists its audit log entries, starting as
 * an empty list.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class ProgramModule
{
    public int Id { get; set; }

    public string? ModuleName { get; set; }

    public bool? IsActive { get; set; }

    public virtual ICollection<AuditLog> AuditLogs { get; set; } = new List<AuditLog>();
}
