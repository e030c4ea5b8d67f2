/*
 * Loads all export requests, export downloads, user accounts, download types and program modules
 * once when the component initializes, and gives the page lookups from ids to names. The download
 * list is filtered on each read of AllDownloads by DownloadTypeFilter. The requests are shown
 * unfiltered.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Base
{
    /// <summary>
    /// The export requests and the finished downloads, with the users, download types and program
    /// modules their ids name. DownloadTypeFilter (0: all) narrows the downloads to one type.
    /// </summary>
    public class StatisticsDownloadComponentBase : ComponentBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject]
        protected IConfiguration Configuration { get; set; }

        [Inject]
        protected ILogger<StatisticsDownloadComponentBase> SignalOutput { get; set; }

        [Inject]
        private IJSRuntime MessageJS { get; set; }

        private List<ExportDownload> downloads;

        protected List<ExportRequest> AllRequests { get; set; }

        /// <summary>
        /// Filter 0 returns the loaded list itself; any other value, e.g. 1 (CSV in
        /// ConstExportDownloadType), keeps only downloads of that type.
        /// </summary>
        protected IEnumerable<ExportDownload> AllDownloads => DownloadTypeFilter == 0 ? downloads : downloads.Where(d => d.DownloadType == DownloadTypeFilter);

        protected List<UserAccount> Users { get; set; }

        protected List<ExportDownloadType> AllDownloadsTypes { get; set; }

        protected List<ProgramModule> AllModules { get; set; }

        protected SfGrid<ExportRequest> Requestgrid { get; set; }

        protected SfGrid<ExportDownload> Downloadgrid { get; set; }

        protected int DownloadTypeFilter { get; set; }

        /// <summary>
        /// Nothing is reloaded after this, so rows added later appear only when the component is
        /// created again.
        /// </summary>
        protected override void OnInitialized()
        {
            AllRequests = new EntityManagement<ExportRequest>(HttpContextAccessor).RetrieveAll();
            downloads = new EntityManagement<ExportDownload>(HttpContextAccessor).RetrieveAll();
            Users = new EntityManagement<UserAccount>(HttpContextAccessor).RetrieveAll();
            AllDownloadsTypes = new EntityManagement<ExportDownloadType>(HttpContextAccessor).RetrieveAll();
            AllModules = new EntityManagement<ProgramModule>(HttpContextAccessor).RetrieveAll();
        }

        /// <summary>
        /// Returns a completed task holding the logon name, or null for an unknown user id.
        /// </summary>
        protected Task<string> GetUserAccountName(int userId) => Task.FromResult(Users.FirstOrDefault(u => u.Id == userId)?.LogonName);

        /// <summary>
        /// A null module id matches no module and yields null.
        /// </summary>
        protected Task<string> getCallingModule(int? moduleId) => Task.FromResult(AllModules.FirstOrDefault(m => m.Id == moduleId)?.ModuleName);

        /// <summary>
        /// Shows the message in the browser's alert box.
        /// </summary>
        protected async Task SingleMessageBoxAsync(string message) => await MessageJS.InvokeVoidAsync("alert", message);
    }
}
