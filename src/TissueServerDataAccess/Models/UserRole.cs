/*
 * Entity for a role, tying it to its claims and permission assignments through collections that
 * start as empty lists rather than null.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

/// <summary>
/// Role flagged deleted instead of removed.
/// </summary>
public class UserRole
{
    public int Id { get; set; }

    public string RoleName { get; set; } = null!;

    /// <summary>
    /// Nullable, so readers must handle null as well as true and false.
    /// </summary>
    public bool? IsActive { get; set; }

    public bool IsDeleted { get; set; }

    public virtual ICollection<UserRoleClaim> UserRoleClaims { get; set; } = new List<UserRoleClaim>();

    public virtual ICollection<UserRolePermissionsAssignment> UserRolePermissionsAssignments { get; set; } = new List<UserRolePermissionsAssignment>();
}
