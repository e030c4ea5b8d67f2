/*
 * Stores a claims principal as a JSON string under a string Id.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class StoredClaimsPrincipal
{
    public string Id { get; set; } = null!;

    /// <summary>
    /// Defaults to an empty string, not null.
    /// </summary>
    public string ClaimsPrincipalJson { get; set; } = string.Empty;
}
