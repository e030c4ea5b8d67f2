/*
 * One manual query raised on a form field path, optionally tied to a form instance Guid and a
 * record id, with a numeric status and stamps for when it was raised and last changed.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class ManualQuery
{
    public int QueryId { get; set; }

    public Guid QueryGuid { get; set; }

    public string QueryText { get; set; } = null!;

    public DateTime QueryRaisedAt { get; set; }

    public int QueryRaisedBy { get; set; }

    public Guid? FormInstanceGuid { get; set; }

    public string FormFieldPath { get; set; } = null!;

    public int? RecordId { get; set; }

    public int QueryStatus { get; set; }

    public DateTime LastModifiedAt { get; set; }

    public int LastModifiedBy { get; set; }
}
