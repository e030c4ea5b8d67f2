/*
 * Carries a user's display name, email and role string, with an optional avatar string.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserModel
{
    public string? Avatar { get; set; }

    public string DisplayName { get; set; } = null!;

    public string Email { get; set; } = null!;

    public string Role { get; set; } = null!;
}
