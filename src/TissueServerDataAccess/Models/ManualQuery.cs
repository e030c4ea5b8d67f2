/*
 * A query raised against a form instance, a field path or a record, with text, status, and raise
 * and change stamps; all three targets are optional.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ManualQuery
{
    public int QueryId { get; set; }

    public Guid QueryGuid { get; set; }

    public string QueryText { get; set; } = null!;

    public DateTime QueryRaisedAt { get; set; }

    public int QueryRaisedBy { get; set; }

    public Guid? FormInstanceGuid { get; set; }

    public string? FormFieldPath { get; set; }

    /// <summary>
    /// An int, while Record.RecordNumber is a long, so comparing them widens this value.
    /// </summary>
    public int? RecordId { get; set; }

    public int QueryStatus { get; set; }

    public DateTime LastModifiedAt { get; set; }

    public int LastModifiedBy { get; set; }
}
