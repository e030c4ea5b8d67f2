/*
 * Maps a raw ImportValue for a given ImportField to a MappedValue; all three strings are required.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ImportValueMapping
{
    public int ImportValueMap { get; set; }

    public string ImportValue { get; set; } = null!;

    public string ImportField { get; set; } = null!;

    public string MappedValue { get; set; } = null!;
}
