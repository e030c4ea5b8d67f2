/*
 * A read shape with the same scalar columns as Record but no references or collections, and with
 * TypeRecordId as a nullable int instead of Record's string.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class PatientsWaitingWithScheduledSurgery
{
    /// <summary>
    /// A long, like Record's key, so a row can be matched to a Record by RecordNumber or by
    /// RecordUniqueIdentifier.
    /// </summary>
    public long RecordNumber { get; set; }

    public Guid RecordUniqueIdentifier { get; set; }

    public DateTime DateCreated { get; set; }

    public int RecordType { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int LastModifiedBy { get; set; }

    public string? RecordLabel { get; set; }

    public int RecordStatus { get; set; }

    /// <summary>
    /// The eight label texts, two label dates and five calculated columns are all optional, and
    /// this type gives them no meaning beyond what fills the row.
    /// </summary>
    public string? RecordLabelText1 { get; set; }

    public string? RecordLabelText2 { get; set; }

    public string? RecordLabelText3 { get; set; }

    public string? RecordLabelText4 { get; set; }

    public string? RecordLabelText5 { get; set; }

    public string? RecordLabelText6 { get; set; }

    public string? RecordLabelText7 { get; set; }

    public string? RecordLabelText8 { get; set; }

    public string? CalculatedColumn5 { get; set; }

    public DateTime? RecordLabelDate1 { get; set; }

    public DateTime? RecordLabelDate2 { get; set; }

    public string? CalculatedColumn1 { get; set; }

    public string? CalculatedColumn2 { get; set; }

    public string? CalculatedColumn3 { get; set; }

    public string? CalculatedColumn4 { get; set; }

    /// <summary>
    /// Nullable, so a row may have no associated record.
    /// </summary>
    public Guid? AssociatedRecordGuid { get; set; }

    public int? TypeRecordId { get; set; }
}
