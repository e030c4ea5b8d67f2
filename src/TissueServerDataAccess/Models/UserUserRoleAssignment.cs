/*
 * Entity linking a user id to a user role id, without navigations.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class UserUserRoleAssignment
{
    public int UserUserRoleAssignmentId { get; set; }

    public int UserId { get; set; }

    public int UserRoleId { get; set; }
}
