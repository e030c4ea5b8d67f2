/*
 * Entity for a named, described permission that can be switched off through its Active flag.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class UserPermission
{
    public int UserPermissionsId { get; set; }

    public string UserPermissionName { get; set; }

    public string UserPermissionDescription { get; set; }

    public bool Active { get; set; }
}
