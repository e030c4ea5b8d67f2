/*
 * Entity holding one account's layout, CSS, filter, search and sort settings as strings.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class UserProfile
{
    public int Id { get; set; }

    /// <summary>
    /// Nullable, so a profile may exist with no UserAccount linked.
    /// </summary>
    public int? UserAccountId { get; set; }

    public string DashboardLayoutSettings { get; set; }

    public string CustomCss { get; set; }

    public string GeneralLayoutSettings { get; set; }

    public string FilterSettings { get; set; }

    public string SearchSettings { get; set; }

    public string InternalFilterSettings { get; set; }

    public string SortSettings { get; set; }

    public virtual UserAccount UserAccount { get; set; }
}
