/*
 * Entity linking a role id to a permission id, with a navigation to the role only.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class UserRolePermissionsAssignment
{
    public int UserPermissionAssignment { get; set; }

    public int RoleId { get; set; }

    public int PermissionId { get; set; }

    public virtual UserRole Role { get; set; }
}
