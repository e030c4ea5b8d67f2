/*
 * Flattens a matching with three sets of record columns, prefixed Op, Empf and Tr, next to the
 * matching's own ids. Each set repeats Record's columns from RecordNumber through TypeRecordId,
 * without RecordLabelDate3, RecordLabelDate4, ExternalReferenceId and FidusPatientNumber. There
 * are no navigations and no WaitingTimeDays, so that value has to come from Matching.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class MatchingsWithDetail
{
    /// <summary>
    /// MatchingId through SpenderRecordId match Matching's columns with the same non-nullable
    /// types.
    /// </summary>
    public int MatchingId { get; set; }

    public long OprecordId { get; set; }

    public long TransplantatRecordId { get; set; }

    public DateTime ShortCutCreatedAt { get; set; }

    public int ShortcutCreatedBy { get; set; }

    public long SpenderRecordId { get; set; }

    /// <summary>
    /// Every Op column is nullable, even where Record's is not, such as long? here against Record's
    /// long RecordNumber, so readers must allow for a missing set.
    /// </summary>
    public long? OpRecordNumber { get; set; }

    public Guid? OpRecordUniqueIdentifier { get; set; }

    public DateTime? OpDateCreated { get; set; }

    public int? OpRecordType { get; set; }

    public int? OpCreatedBy { get; set; }

    public DateTime? OpDateLastModified { get; set; }

    public int? OpLastModifiedBy { get; set; }

    public string? OpRecordLabel { get; set; }

    public int? OpRecordStatus { get; set; }

    public string? OpRecordLabelText1 { get; set; }

    public string? OpRecordLabelText2 { get; set; }

    public string? OpRecordLabelText3 { get; set; }

    public string? OpRecordLabelText4 { get; set; }

    public string? OpRecordLabelText5 { get; set; }

    public string? OpRecordLabelText6 { get; set; }

    public string? OpRecordLabelText7 { get; set; }

    public string? OpRecordLabelText8 { get; set; }

    /// <summary>
    /// Sits ahead of the two label dates, the same order Record uses; the Empf and Tr sets keep
    /// that order too.
    /// </summary>
    public string? OpCalculatedColumn5 { get; set; }

    public DateTime? OpRecordLabelDate1 { get; set; }

    public DateTime? OpRecordLabelDate2 { get; set; }

    public string? OpCalculatedColumn1 { get; set; }

    public string? OpCalculatedColumn2 { get; set; }

    public string? OpCalculatedColumn3 { get; set; }

    public string? OpCalculatedColumn4 { get; set; }

    /// <summary>
    /// Nullable in Record as well, so a null here can occur with the rest of the Op set present;
    /// OpRecordNumber, non-nullable in Record, is the column to test for a missing set.
    /// </summary>
    public Guid? OpAssociatedRecordGuid { get; set; }

    public string? OpTypeRecordId { get; set; }

    /// <summary>
    /// The Empf set starts here and mirrors the Op set column for column, all nullable.
    /// </summary>
    public long? EmpfRecordNumber { get; set; }

    public Guid? EmpfRecordUniqueIdentifier { get; set; }

    public DateTime? EmpfDateCreated { get; set; }

    public int? EmpfRecordType { get; set; }

    public int? EmpfCreatedBy { get; set; }

    public DateTime? EmpfDateLastModified { get; set; }

    public int? EmpfLastModifiedBy { get; set; }

    public string? EmpfRecordLabel { get; set; }

    public int? EmpfRecordStatus { get; set; }

    public string? EmpfRecordLabelText1 { get; set; }

    public string? EmpfRecordLabelText2 { get; set; }

    public string? EmpfRecordLabelText3 { get; set; }

    public string? EmpfRecordLabelText4 { get; set; }

    public string? EmpfRecordLabelText5 { get; set; }

    public string? EmpfRecordLabelText6 { get; set; }

    public string? EmpfRecordLabelText7 { get; set; }

    public string? EmpfRecordLabelText8 { get; set; }

    public string? EmpfCalculatedColumn5 { get; set; }

    public DateTime? EmpfRecordLabelDate1 { get; set; }

    public DateTime? EmpfRecordLabelDate2 { get; set; }

    public string? EmpfCalculatedColumn1 { get; set; }

    public string? EmpfCalculatedColumn2 { get; set; }

    public string? EmpfCalculatedColumn3 { get; set; }

    public string? EmpfCalculatedColumn4 { get; set; }

    public Guid? EmpfAssociatedRecordGuid { get; set; }

    public string? EmpfTypeRecordId { get; set; }

    /// <summary>
    /// The Tr set starts here with the same columns as Op and Empf, all nullable.
    /// </summary>
    public long? TrRecordNumber { get; set; }

    public Guid? TrRecordUniqueIdentifier { get; set; }

    public DateTime? TrDateCreated { get; set; }

    public int? TrRecordType { get; set; }

    public int? TrCreatedBy { get; set; }

    public DateTime? TrDateLastModified { get; set; }

    public int? TrLastModifiedBy { get; set; }

    public string? TrRecordLabel { get; set; }

    public int? TrRecordStatus { get; set; }

    public string? TrRecordLabelText1 { get; set; }

    public string? TrRecordLabelText2 { get; set; }

    public string? TrRecordLabelText3 { get; set; }

    public string? TrRecordLabelText4 { get; set; }

    public string? TrRecordLabelText5 { get; set; }

    public string? TrRecordLabelText6 { get; set; }

    public string? TrRecordLabelText7 { get; set; }

    public string? TrRecordLabelText8 { get; set; }

    public string? TrCalculatedColumn5 { get; set; }

    public DateTime? TrRecordLabelDate1 { get; set; }

    public DateTime? TrRecordLabelDate2 { get; set; }

    public string? TrCalculatedColumn1 { get; set; }

    public string? TrCalculatedColumn2 { get; set; }

    public string? TrCalculatedColumn3 { get; set; }

    public string? TrCalculatedColumn4 { get; set; }

    public Guid? TrAssociatedRecordGuid { get; set; }

    public string? TrTypeRecordId { get; set; }
}
