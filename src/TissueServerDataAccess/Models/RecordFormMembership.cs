/*
 * Binds a form type to a record type with order, minimum and maximum occurrence counts,
 * registration and new-record flags, an optional data extraction string, stack visibility, and
 * navigations to both types.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class RecordFormMembership
{
    public int RecordFormMembershipId { get; set; }

    public int RecordTypeId { get; set; }

    public int FormTypeId { get; set; }

    public int FormOrder { get; set; }

    public int FormMinOccurance { get; set; }

    public int FormMaxOccurance { get; set; }

    public bool IsRecordRegistrationForm { get; set; }

    public bool MappingActiveForNewRecord { get; set; }

    public string? DataExtraction { get; set; }

    public bool VisibleInStack { get; set; }

    public virtual FormType FormType { get; set; } = null!;

    public virtual RecordType RecordType { get; set; } = null!;
}
