/*
 * Links an OprecordId, a TransplantatRecordId and a SpenderRecordId, all long record numbers, with
 * a creation time and creator; only TransplantatRecord has an object reference.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class Matching
{
    public int MatchingId { get; set; }

    public long OprecordId { get; set; }

    public long TransplantatRecordId { get; set; }

    public DateTime ShortCutCreatedAt { get; set; }

    public int ShortcutCreatedBy { get; set; }

    public long SpenderRecordId { get; set; }

    public virtual Record TransplantatRecord { get; set; } = null!;
}
