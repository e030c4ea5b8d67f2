/*
 * Describes one edit check by name, type and a required configuration string, tied to a check set
 * by id, with an error flag and an optional message and assignment id.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class EditCheck
{
    public int Id { get; set; }

    public int EditCheckSetId { get; set; }

    public string EditCheckName { get; set; } = null!;

    public int EditCheckType { get; set; }

    public string EditCheckConfiguration { get; set; } = null!;

    public bool EditCheckIsErrror { get; set; }

    /// <summary>
    /// Nullable, unlike the error flag, so it has three states and null must be handled apart from
    /// false.
    /// </summary>
    public bool? EditCheckIsBlocking { get; set; }

    public string? EditCheckErrorMessage { get; set; }

    public int? EditCheckAssignmentId { get; set; }
}
