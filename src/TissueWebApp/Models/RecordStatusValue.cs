/*
 * One status that records of a given type can have: numeric id, Guid, long text and optional short
 * text, the owning record type, and the records that hold this status.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class RecordStatusValue
{
    public int RecordStatusValueId { get; set; }

    public Guid RecordStatusValueGuid { get; set; }

    public string RecordStatusText { get; set; } = null!;

    public string? RecordStatusTextShort { get; set; }

    public int RecordType { get; set; }

    public virtual RecordType RecordTypeNavigation { get; set; } = null!;

    public virtual ICollection<Record> Records { get; set; } = new List<Record>();
}
