/*
 * Holds one record: its long number and Guid, type and status numbers, creation and change stamps
 * with user ids, a label, eight label texts, two label dates, five calculated columns, an optional
 * associated record Guid and a type record id string. References reach the creating and changing
 * user accounts, the status value and the record type, and the collections hold the record's form
 * versions and matchings.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class Record
{
    /// <summary>
    /// A long, which FormDatum.Record and the Matching record ids also use to hold it.
    /// </summary>
    public long RecordNumber { get; set; }

    public Guid RecordUniqueIdentifier { get; set; }

    public DateTime DateCreated { get; set; }

    public int RecordType { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int LastModifiedBy { get; set; }

    public string? RecordLabel { get; set; }

    /// <summary>
    /// A plain number that sits beside RecordStatusNavigation, whose type is keyed by
    /// RecordStatusValueId.
    /// </summary>
    public int RecordStatus { get; set; }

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
    /// Nullable, so a record need not point at another, and nothing here checks that the Guid names
    /// an existing record.
    /// </summary>
    public Guid? AssociatedRecordGuid { get; set; }

    /// <summary>
    /// A string here but an int? in PatientsWaitingWithScheduledSurgery, so copying between the two
    /// needs a conversion.
    /// </summary>
    public string? TypeRecordId { get; set; }

    /// <summary>
    /// These four references use null! and stay null on a new instance until they are set.
    /// </summary>
    public virtual UserAccount CreatedByNavigation { get; set; } = null!;

    public virtual UserAccount LastModifiedByNavigation { get; set; } = null!;

    public virtual RecordStatusValue RecordStatusNavigation { get; set; } = null!;

    public virtual RecordType RecordTypeNavigation { get; set; } = null!;

    public virtual ICollection<FormDatum> FormData { get; set; } = new List<FormDatum>();

    public virtual ICollection<Matching> Matchings { get; set; } = new List<Matching>();
}
