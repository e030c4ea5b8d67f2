/*
 * One history entry for a manual query, with optional text, the status it set, and who created it
 * and when.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ManualQueriesHistory
{
    public int ManualQueryEntryId { get; set; }

    public int ManualQueryId { get; set; }

    public string? Text { get; set; }

    public int NewStatus { get; set; }

    public DateTime CreatedAt { get; set; }

    public int CreateBy { get; set; }
}
