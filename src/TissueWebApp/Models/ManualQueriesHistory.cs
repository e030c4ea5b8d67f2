/*
 * One history step of a manual query, given by ManualQueryId: its text, the status it moved to,
 * and when and by whom it was created.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class ManualQueriesHistory
{
    public int ManualQueryEntryId { get; set; }

    public int ManualQueryId { get; set; }

    public string Text { get; set; } = null!;

    public int NewStatus { get; set; }

    public DateTime CreatedAt { get; set; }

    public int CreateBy { get; set; }
}
