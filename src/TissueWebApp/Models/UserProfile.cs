/*
 * Stores optional dashboard layout, general layout and custom CSS strings for an optional user
 * account.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserProfile
{
    public int Id { get; set; }

    public int? UserAccountId { get; set; }

    public string? DashboardLayoutSettings { get; set; }

    public string? CustomCss { get; set; }

    public string? GeneralLayoutSettings { get; set; }

    public virtual UserAccount? UserAccount { get; set; }
}
