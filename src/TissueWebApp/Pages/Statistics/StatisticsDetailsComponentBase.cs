/*
 * Lists the chosen forms and exports the ones ticked in the grid. Panels takes the JSON of the
 * first form GetForm returns and yields the panel objects that have a PanelName. GetFormPanelNames
 * joins those names for display. ExportForms turns each such panel into one row of (panel name,
 * (field, value)) pairs, passes the rows to CSVService in a new temporary folder, tags the
 * download with the user's id and the Statistics module, and stores it. Any failure in that step
 * ends as a message rather than an exception.
 */
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json.Linq;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Statistics
{
    /// <summary>
    /// The chosen forms (FormData) with the names of their panels; the forms ticked in FormGrid are
    /// exported, one CSV per panel in a zip, and stored as an ExportDownload.
    /// </summary>
    public class StatisticsDetailsComponentBase : ComponentBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Parameter]
        public List<FormDatum> FormData { get; set; }

        [Parameter]
        public EventCallback<List<FormDatum>> FormDataChanged { get; set; }

        protected SfGrid<FormDatum> FormGrid { get; set; }

        protected string ExportResponseMessage { get; set; }

        /// <summary>
        /// The work is synchronous and wrapped in a completed task; a form without JSON yields an
        /// empty string.
        /// </summary>
        protected Task<string> GetFormPanelNames(Guid formInstanceGuid) =>
            Task.FromResult(string.Join(", ", Panels(formInstanceGuid).Select(p => (string)p["PanelName"])));

        /// <summary>The named panels of the form's newest version.</summary>
        private IEnumerable<JObject> Panels(Guid formInstanceGuid)
        {
            string json = new TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement(HttpContextAccessor).GetForm(formInstanceGuid, false).First().FormDataJson;
            // Panels without a PanelName are skipped, so they are neither listed nor exported.
            return json == null ? Enumerable.Empty<JObject>() : JObject.Parse(json)["panels"].Children<JObject>().Where(p => p["PanelName"] != null);
        }

        protected async Task ExportForms()
        {
            // Only rows ticked in FormGrid are exported; with none ticked, the method sets a
            // message and stops.
            var forms = await FormGrid.GetSelectedRecordsAsync();
            if (forms.Count == 0)
            {
                ExportResponseMessage = "Keine Formulare zum Exportieren angehakt.";
                return;
            }
            // One row per panel: (panel name, (field, value)) for each of its fields.
            var rows = forms.SelectMany(f => Panels(f.FormInstanceGuid))
                .Select(p => p.Properties().Select(f => new KeyValuePair<string, KeyValuePair<string, string>>((string)p["PanelName"], new(f.Name, f.Value.ToString()))).ToList())
                .ToList();
            try
            {
                // The user id comes from matching the logon name against all user accounts. If
                // none matches, First throws and the catch reports the failure.
                string userName = HttpContextAccessor.HttpContext.User.Identity.Name;
                int userId = new EntityManagement<UserAccount>(HttpContextAccessor).RetrieveAll().First(u => u.LogonName == userName).Id;
                // Each export gets its own new temporary subdirectory with the HHBExport prefix,
                // passed with a trailing separator.
                var download = new CSVService(Directory.CreateTempSubdirectory("HHBExport").FullName + Path.DirectorySeparatorChar).exportDataToCSV(rows, userId);
                // The module id stays null when no module is named Statistics.
                download.RequestedInModule = new EntityManagement<ProgramModule>(HttpContextAccessor).RetrieveAll().FirstOrDefault(m => m.ModuleName == "Statistics")?.Id;
                new EntityManagement<ExportDownload>(HttpContextAccessor).Add(download);
                ExportResponseMessage = $"{forms.Count} Formulare exportiert: {download.ExportTitle}";
            }
            catch (Exception ex)
            {
                // Only the outermost exception's message is shown.
                ExportResponseMessage = "Export fehlgeschlagen: " + ex.Message;
            }
        }
    }
}
