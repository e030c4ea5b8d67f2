/*
 * Holds two static lists of RecordStatusHelper entries, one for OP records and one for Spender
 * records, shared process-wide by all callers.
 */
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Special;

public static class RecordStatusStorage
{
    public static List<RecordStatusHelper> lEditedOPRecordStats { get; set; } = new();
    public static List<RecordStatusHelper> lEditedSpenderRecordStats { get; set; } = new();
}
