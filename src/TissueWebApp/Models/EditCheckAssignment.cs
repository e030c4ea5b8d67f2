/*
 * Applies an edit check set to a record type and form type, optionally narrowed to one field name
 * and field type, with a numeric assignment kind.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class EditCheckAssignment
{
    public int EditCheckAssignmentId { get; set; }

    public int RecordTypeId { get; set; }

    public int FormTypeId { get; set; }

    public string? FieldName { get; set; }

    public int EditCheckAssignementType { get; set; }

    public int EditCheckSetId { get; set; }

    public string? FieldType { get; set; }

    /// <summary>
    /// Pairs with EditCheckSetId; null! leaves it null on a new instance until it is assigned.
    /// </summary>
    public virtual EditCheckSet EditCheckSet { get; set; } = null!;
}
