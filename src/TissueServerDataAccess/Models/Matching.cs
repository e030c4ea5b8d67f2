/*
 * Links three record ids as longs, with creator, creation time and an optional waiting time in
 * days; only TransplantatRecord is exposed as a navigation to Record.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class Matching
{
    public int MatchingId { get; set; }

    public long OprecordId { get; set; }

    public long TransplantatRecordId { get; set; }

    public DateTime ShortCutCreatedAt { get; set; }

    public int ShortcutCreatedBy { get; set; }

    public long SpenderRecordId { get; set; }

    public int? WaitingTimeDays { get; set; }

    public virtual Record TransplantatRecord { get; set; } = null!;
}
