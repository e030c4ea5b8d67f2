/*
 * Places a form type within a record type with an order, minimum and maximum occurrence counts,
 * and flags for registration form, active for new records and visible in the stack, plus an
 * optional data extraction string.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class RecordFormMembership
{
    public int RecordFormMembershipId { get; set; }

    public int RecordTypeId { get; set; }

    public int FormTypeId { get; set; }

    public int FormOrder { get; set; }

    public int FormMinOccurance { get; set; }

    public int FormMaxOccurance { get; set; }

    public bool IsRecordRegistrationForm { get; set; }

    /// <summary>
    /// Both MappingActiveForNewRecord and VisibleInStack are bool?, so null is a third state next
    /// to true and false.
    /// </summary>
    public bool? MappingActiveForNewRecord { get; set; }

    public string? DataExtraction { get; set; }

    public bool? VisibleInStack { get; set; }

    public virtual FormType FormType { get; set; } = null!;

    public virtual RecordType RecordType { get; set; } = null!;
}
