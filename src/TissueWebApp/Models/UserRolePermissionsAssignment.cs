/*
 * Assigns a permission by PermissionId to a role by RoleId, with a reference to the role.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserRolePermissionsAssignment
{
    public int UserPermissionAssignment { get; set; }

    public int RoleId { get; set; }

    public int PermissionId { get; set; }

    public virtual UserRole Role { get; set; } = null!;
}
