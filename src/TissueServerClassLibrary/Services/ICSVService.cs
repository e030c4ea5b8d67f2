/*
 * Contract for turning grouped panel key-value data into a CSV export download for a user, using a
 * settable export path.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services
{
    public interface ICSVService
    {
        string ExportPath { get; set; }

        // Methods
        ExportDownload exportDataToCSV(List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpPanelDataGrouped, int requestinguserID);
    }
}
