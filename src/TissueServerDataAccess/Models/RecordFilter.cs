/*
 * A named filter per record type, with a status held as a string, unlike Record's int
 * RecordStatus, and a default flag.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class RecordFilter
{
    public int RecordFilterId { get; set; }

    public string RecordFilterDisplayName { get; set; } = null!;

    public int RecordType { get; set; }

    public string RecordStatus { get; set; } = null!;

    public bool IsDefaultForRecordType { get; set; }
}
