/*
 * Holds one claim type and optional claim value attached to a user role through UserRoleId, with a
 * required group name and an optional description.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public class UserRoleClaim
{
    public int Id { get; set; }

    public string? Description { get; set; }

    public string Group { get; set; } = null!;

    public int UserRoleId { get; set; }

    public string ClaimType { get; set; } = null!;

    public string? ClaimValue { get; set; }

    public virtual UserRole UserRole { get; set; } = null!;
}
