/*
 * Carries Record's columns from RecordNumber through TypeRecordId with the same types and
 * nullability, but has no RecordLabelDate3, RecordLabelDate4, ExternalReferenceId,
 * FidusPatientNumber or navigations. Which records land in it is decided outside this class; it
 * only gives the rows their shape.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class PatientsWaitingWithAllCompletedOrCancelledSurgery
{
    public long RecordNumber { get; set; }

    public Guid RecordUniqueIdentifier { get; set; }

    public DateTime DateCreated { get; set; }

    public int RecordType { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int LastModifiedBy { get; set; }

    /// <summary>
    /// Required as in Record; the null! initializer only quiets the compiler, so a newly built
    /// object holds null here until set.
    /// </summary>
    public string RecordLabel { get; set; } = null!;

    public int RecordStatus { get; set; }

    public string RecordLabelText1 { get; set; } = null!;

    public string RecordLabelText2 { get; set; } = null!;

    public string RecordLabelText3 { get; set; } = null!;

    public string RecordLabelText4 { get; set; } = null!;

    public string RecordLabelText5 { get; set; } = null!;

    public string RecordLabelText6 { get; set; } = null!;

    public string RecordLabelText7 { get; set; } = null!;

    public string RecordLabelText8 { get; set; } = null!;

    public string CalculatedColumn5 { get; set; } = null!;

    public DateTime? RecordLabelDate1 { get; set; }

    public DateTime? RecordLabelDate2 { get; set; }

    public string CalculatedColumn1 { get; set; } = null!;

    public string CalculatedColumn2 { get; set; } = null!;

    public string CalculatedColumn3 { get; set; } = null!;

    public string CalculatedColumn4 { get; set; } = null!;

    /// <summary>
    /// The one Guid that may be null, as in Record.
    /// </summary>
    public Guid? AssociatedRecordGuid { get; set; }

    public string TypeRecordId { get; set; } = null!;
}
