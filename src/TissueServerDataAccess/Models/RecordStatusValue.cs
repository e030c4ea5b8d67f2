/*
 * Entity for one status value of a record type: long and short text, an optional sort position,
 * its RecordType navigation and the Records that use it.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class RecordStatusValue
{
    public int RecordStatusValueId { get; set; }

    public Guid RecordStatusValueGuid { get; set; }

    public string RecordStatusText { get; set; }

    public string RecordStatusTextShort { get; set; }

    public int RecordType { get; set; }

    /// <summary>
    /// Null when no sort position is set, so ordering code must decide where such values fall.
    /// </summary>
    public int? SortOrder { get; set; }

    public virtual RecordType RecordTypeNavigation { get; set; }

    public virtual ICollection<Record> Records { get; set; } = new List<Record>();
}
