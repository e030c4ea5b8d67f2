/*
 * Attaches an edit check set to a record type and a form type, optionally narrowed by field name
 * and field type, which may both be null.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class EditCheckAssignment
{
    public int EditCheckAssignmentId { get; set; }

    public int RecordTypeId { get; set; }

    public int FormTypeId { get; set; }

    public string? FieldName { get; set; }

    public int EditCheckAssignementType { get; set; }

    public int EditCheckSetId { get; set; }

    public string? FieldType { get; set; }

    public virtual EditCheckSet EditCheckSet { get; set; } = null!;
}
