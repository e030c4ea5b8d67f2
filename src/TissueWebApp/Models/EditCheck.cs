/*
 * Describes one edit check inside a set: a name, a numeric type, a configuration string, an error
 * flag with its message, and an optional assignment id.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class EditCheck
{
    public int Id { get; set; }

    public int EditCheckSetId { get; set; }

    public string EditCheckName { get; set; } = null!;

    public int EditCheckType { get; set; }

    public string EditCheckConfiguration { get; set; } = null!;

    public bool EditCheckIsErrror { get; set; }

    public string EditCheckErrorMessage { get; set; } = null!;

    public int? EditCheckAssignmentId { get; set; }
}
