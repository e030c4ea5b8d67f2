/*
 * The central record: number, Guid, type, status, audit stamps, label texts, four label dates,
 * calculated columns and external references, with navigations to creator and modifier, status
 * value, type, form data and matchings. FormDatum.Record and the Matching ids are longs like
 * RecordNumber.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class Record
{
    public long RecordNumber { get; set; }

    public Guid RecordUniqueIdentifier { get; set; }

    public DateTime DateCreated { get; set; }

    public int RecordType { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int LastModifiedBy { get; set; }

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

    /// <summary>
    /// RecordLabelDate3 and RecordLabelDate4 exist only here; the waiting-patient and matching
    /// detail classes stop at two label dates.
    /// </summary>
    public DateTime? RecordLabelDate3 { get; set; }

    public DateTime? RecordLabelDate4 { get; set; }

    public string CalculatedColumn1 { get; set; } = null!;

    public string CalculatedColumn2 { get; set; } = null!;

    public string CalculatedColumn3 { get; set; } = null!;

    public string CalculatedColumn4 { get; set; } = null!;

    public Guid? AssociatedRecordGuid { get; set; }

    public string TypeRecordId { get; set; } = null!;

    public string? ExternalReferenceId { get; set; }

    public long? FidusPatientNumber { get; set; }

    public virtual UserAccount CreatedByNavigation { get; set; } = null!;

    public virtual ICollection<FormDatum> FormData { get; set; } = new List<FormDatum>();

    public virtual UserAccount LastModifiedByNavigation { get; set; } = null!;

    /// <summary>
    /// Matching's only navigation back to Record is TransplantatRecord, so this collection pairs
    /// with it; OprecordId and SpenderRecordId have no navigation at all.
    /// </summary>
    public virtual ICollection<Matching> Matchings { get; set; } = new List<Matching>();

    public virtual RecordStatusValue RecordStatusNavigation { get; set; } = null!;

    public virtual RecordType RecordTypeNavigation { get; set; } = null!;
}
