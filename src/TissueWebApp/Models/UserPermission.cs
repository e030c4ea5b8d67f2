/*
 * Names one permission with an id, an optional description and an optional active flag.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserPermission
{
    public int UserPermissionsId { get; set; }

    public string UserPermissionName { get; set; } = null!;

    public string? UserPermissionDescription { get; set; }

    public bool? Active { get; set; }
}
