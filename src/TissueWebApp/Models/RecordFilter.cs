/*
 * Names a filter for one record type, with a status string and a flag that marks it as the default
 * for that type.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class RecordFilter
{
    public int RecordFilterId { get; set; }

    public string RecordFilterDisplayName { get; set; } = null!;

    public int RecordType { get; set; }

    public string RecordStatus { get; set; } = null!;

    public bool IsDefaultForRecordType { get; set; }
}
