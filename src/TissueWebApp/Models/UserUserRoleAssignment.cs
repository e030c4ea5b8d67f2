/*
 * Assigns a user by UserId to a role by UserRoleId, with no object references.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserUserRoleAssignment
{
    public int UserUserRoleAssignmentId { get; set; }

    public int UserId { get; set; }

    public int UserRoleId { get; set; }
}
