/*
 * Names a program module with an active flag and lists its AuditLog rows, starting empty on a new
 * object.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ProgramModule
{
    public int Id { get; set; }

    public string ModuleName { get; set; } = null!;

    public bool IsActive { get; set; }

    public virtual ICollection<AuditLog> AuditLogs { get; set; } = new List<AuditLog>();
}
