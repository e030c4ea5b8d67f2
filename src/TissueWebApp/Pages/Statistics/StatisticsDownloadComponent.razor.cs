/*
 * A Blazor page, built in code instead of markup, that shows two Syncfusion grids: one of pending
 * export requests and one of finished export downloads, with a dropdown of download types above
 * the second grid. Column templates turn numeric ids for user, status, type and module into
 * readable, localized text. Each download row has a link that marks the record as started and
 * polls the database until the export job sets its finish date. It then sends the browser to a
 * file API route and deletes the server copy of the file after a delay. Grid references are
 * captured while rendering, and the dropdown handler uses them later to refresh the download grid.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Base;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Tissue.BusinessLogic.Classes;
using TissueServer.DataBase;
using TissueServer.GlobalVariables;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Statistics
{
    /// <summary>
    /// Page component served at /statisticsdownloads; every visible label except the heading is
    /// looked up through StrRec.
    /// </summary>
    [Route("/statisticsdownloads")]
    public class StatisticsDownloadComponent : StatisticsDownloadComponentBase
    {
        [Inject]
        private IStringLocalizer<StringResources> StrRec { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Builds the layout: a heading, the request grid with its caption, then the type dropdown
        /// and the download grid. The open and close calls must stay balanced, with the last two
        /// CloseElement calls closing the two outer divs.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-12 control-section");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "content-wrapper");
            builder.AddMarkupContent(4, "<h3>Datenexport</h3><br>");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.AddContent(7, StrRec["StatisticsPagePendingExportRequests"].Value);
            builder.AddContent(8, ":");
            // Each helper is wrapped in its own region, so the helper can number its frames from 0
            // without clashing with the sequence numbers used here.
            builder.OpenRegion(9);
            // Request grid shows 8 rows per page, and the assignment keeps a reference to the
            // rendered grid in Requestgrid.
            AddGrid<ExportRequest>(builder, AllRequests, 8, RequestColumns, grid => Requestgrid = grid);
            builder.CloseRegion();
            builder.CloseElement();

            builder.AddMarkupContent(10, "<br>");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row");
            builder.AddContent(13, StrRec["StatisticsPageSelectDownloadType"].Value);
            builder.AddContent(14, ":");
            builder.OpenRegion(15);
            AddDownloadTypeList(builder);
            builder.CloseRegion();
            builder.AddMarkupContent(16, "<br><br>");
            builder.OpenRegion(17);
            // Download grid shows 15 rows per page; its captured reference is what OnValueChange
            // refreshes.
            AddGrid<ExportDownload>(builder, AllDownloads, 15, DownloadColumns, grid => Downloadgrid = grid);
            builder.CloseRegion();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Columns for ExportRequest rows. Each template pair holds a cell template, which gets the
        /// row object, and a filter menu template, which gets a FilterItemTemplateContext whose
        /// Value is parsed as an int id; int.Parse throws if that value is not numeric.
        /// </summary>
        private RenderFragment RequestColumns => columns =>
        {
            AddColumn(columns, 0, "Filename", StrRec["StatisticsPageFile"].Value);
            AddColumn(columns, 1, "RequestDate", StrRec["StatisticsCreationDate"].Value);
            // Cell text comes from GetUserAccountName, and .Result waits for that task to finish
            // while the cell renders.
            AddForeignColumn<UserAccount>(columns, 2, "UserId", StrRec["StatisticsPageRequestBy"].Value, "LogonName", Users,
                TextTemplate<ExportRequest>(request => GetUserAccountName(request.UserId).Result),
                TextTemplate<FilterItemTemplateContext>(item => GetUserAccountName(int.Parse(item.Value.ToString())).Result));
            AddColumn(columns, 3, "Status", StrRec["StatisticsPageStatus"].Value,
                TextTemplate<ExportRequest>(request => getStatus(request.Status)),
                TextTemplate<FilterItemTemplateContext>(item => getStatus(int.Parse(item.Value.ToString()))));
            AddForeignColumn<ExportDownloadType>(columns, 4, "ExportType", StrRec["StatisticsPageExportType"].Value, "DownloadTypeDisplayName", AllDownloadsTypes,
                TextTemplate<ExportRequest>(request => getDownloadTypeName(request.ExportType)),
                TextTemplate<FilterItemTemplateContext>(item => getDownloadTypeName(int.Parse(item.Value.ToString()))));
        };

        /// <summary>
        /// Columns for ExportDownload rows, built the same way as the request columns, with the
        /// download link as the sixth column.
        /// </summary>
        private RenderFragment DownloadColumns => columns =>
        {
            AddColumn(columns, 0, "ExportTitle", StrRec["StatisticsPageFile"].Value);
            AddColumn(columns, 1, "DateCreated", StrRec["StatisticsPageCreationDate"].Value);
            AddForeignColumn<ExportDownloadType>(columns, 2, "DownloadType", StrRec["StatisticsPageDownloadType"].Value, "DownloadTypeDisplayName", AllDownloadsTypes,
                TextTemplate<ExportDownload>(download => getDownloadTypeName(download.DownloadType)),
                TextTemplate<FilterItemTemplateContext>(item => getDownloadTypeName(int.Parse(item.Value.ToString()))));
            AddForeignColumn<UserAccount>(columns, 3, "CreatedBy", StrRec["StatisticsPageCreatedBy"].Value, "LogonName", Users,
                TextTemplate<ExportDownload>(download => GetUserAccountName(download.CreatedBy).Result),
                TextTemplate<FilterItemTemplateContext>(item => GetUserAccountName(int.Parse(item.Value.ToString())).Result));
            // The module name is looked up through getCallingModule, and .Result waits for that
            // task to finish on each cell render.
            AddForeignColumn<ProgramModule>(columns, 4, "RequestedInModule", StrRec["StatisticsPageCallInModule"].Value, "ModuleName", AllModules,
                TextTemplate<ExportDownload>(download => getCallingModule(download.RequestedInModule).Result),
                TextTemplate<FilterItemTemplateContext>(item => getCallingModule(int.Parse(item.Value.ToString())).Result));
            AddDownloadLinkColumn(columns, 5);
        };

        /// <summary>
        /// Generic grid builder shared by both grids. It sets paging, filtering, sorting and
        /// selection, and passes the column fragment in unchanged.
        /// </summary>
        private static void AddGrid<TItem>(RenderTreeBuilder builder, IEnumerable<TItem> dataSource, int pageSize, RenderFragment columns, Action<SfGrid<TItem>> captureReference)
        {
            builder.OpenComponent<SfGrid<TItem>>(0);
            builder.AddAttribute(1, "DataSource", dataSource);
            builder.AddAttribute(2, "AllowPaging", true);
            builder.AddAttribute(3, "AllowFiltering", true);
            builder.AddAttribute(4, "AllowSorting", true);
            builder.AddAttribute(5, "AllowSelection", true);
            // Nested settings components configure the grid from inside its ChildContent; this
            // inner builder numbers its frames separately from the outer one.
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<GridEvents<TItem>>(0);
                content.CloseComponent();

                content.OpenComponent<GridSelectionSettings>(1);
                // Rows can be selected only by their checkbox, and PersistSelection keeps the
                // selection across pages.
                content.AddAttribute(2, "CheckboxOnly", true);
                content.AddAttribute(3, "PersistSelection", true);
                content.CloseComponent();

                content.OpenComponent<GridFilterSettings>(4);
                content.AddAttribute(5, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                content.CloseComponent();

                content.OpenComponent<GridPageSettings>(6);
                content.AddAttribute(7, "PageSize", pageSize);
                content.CloseComponent();

                content.OpenComponent<GridColumns>(8);
                content.AddAttribute(9, "ChildContent", columns);
                content.CloseComponent();
            }));
            // Hands the grid instance to the caller's setter after it renders, so the field stays
            // null until the first render completes.
            builder.AddComponentReferenceCapture(7, reference => captureReference((SfGrid<TItem>)reference));
            builder.CloseComponent();
        }

        /// <summary>
        /// Plain bound column. A template or filter template is added only when one is given;
        /// otherwise the grid shows its default text for Field.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, RenderFragment<object>? template = null, RenderFragment<object>? filterItemTemplate = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "TextAlign", TextAlign.Right);
            builder.AddAttribute(3, "HeaderText", headerText);
            if (template != null)
            {
                builder.AddAttribute(4, "Template", template);
            }
            if (filterItemTemplate != null)
            {
                builder.AddAttribute(5, "FilterItemTemplate", filterItemTemplate);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Foreign-key column: Field holds an id in the row, and the grid matches it against
        /// foreignDataSource to show the foreignKeyValue property. Here the cell and filter
        /// templates are always supplied and override that display.
        /// </summary>
        private static void AddForeignColumn<TForeign>(RenderTreeBuilder builder, int sequence, string field, string headerText, string foreignKeyValue, IEnumerable<TForeign> foreignDataSource, RenderFragment<object> template, RenderFragment<object> filterItemTemplate)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridForeignColumn<TForeign>>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "TextAlign", TextAlign.Right);
            builder.AddAttribute(3, "HeaderText", headerText);
            builder.AddAttribute(4, "ForeignKeyValue", foreignKeyValue);
            builder.AddAttribute(5, "ForeignDataSource", foreignDataSource);
            builder.AddAttribute(6, "Template", template);
            builder.AddAttribute(7, "FilterItemTemplate", filterItemTemplate);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Column with no Field, so it binds nothing and shows only the template: a localized link
        /// per row, fixed at 120 wide.
        /// </summary>
        private void AddDownloadLinkColumn(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "HeaderText", "");
            builder.AddAttribute(2, "TextAlign", TextAlign.Right);
            builder.AddAttribute(3, "Width", "120");
            // The grid passes each row as object, and the as cast leaves download null if the row
            // is not an ExportDownload.
            builder.AddAttribute(4, "Template", (RenderFragment<object>)(context => link =>
            {
                ExportDownload download = context as ExportDownload;
                link.OpenElement(0, "div");
                link.OpenElement(1, "a");
                link.AddAttribute(2, "style", "cursor:pointer;");
                // The callback is created with this as receiver, so the component re-renders after
                // Download finishes. The lambda captures the row, so each link starts the download
                // for its own record.
                link.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Download(download)));
                link.AddContent(4, StrRec["StatisticsPageDownload"].Value);
                link.CloseElement();
                link.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Dropdown of export download types that shows DownloadTypeDisplayName and has the
        /// DownloadTypeId int as its value. The placeholder is shown while nothing is selected.
        /// </summary>
        private void AddDownloadTypeList(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfDropDownList<int, ExportDownloadType>>(0);
            builder.AddAttribute(1, "ID", "DownloadTypeList");
            builder.AddAttribute(2, "Placeholder", StrRec["StatisticsPageAllDownloads"].Value);
            builder.AddAttribute(3, "DataSource", AllDownloadsTypes);
            builder.AddAttribute(4, "Width", "220px");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddAttribute(1, "Text", "DownloadTypeDisplayName");
                content.AddAttribute(2, "Value", "DownloadTypeId");
                content.CloseComponent();

                content.OpenComponent<DropDownListEvents<int, ExportDownloadType>>(3);
                // A selection change calls OnValueChange with the selected int id.
                content.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<int, ExportDownloadType>>(this, OnValueChange));
                content.CloseComponent();

                content.OpenComponent<DropDownMenuItems>(5);
                content.AddAttribute(6, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<DropDownMenuItem>(0);
                    items.AddAttribute(1, "Text", "faf");
                    items.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Turns a typed text function into the object-typed template the grid expects. The context
        /// is cast with as, so a context of another type reaches the function as null.
        /// </summary>
        private static RenderFragment<object> TextTemplate<TContext>(Func<TContext, object> text) where TContext : class
        {
            return context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddContent(1, text(context as TContext));
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Stores the selected type id, then refreshes the captured download grid so it renders its
        /// rows again.
        /// </summary>
        private async Task OnValueChange(ChangeEventArgs<int, ExportDownloadType> _args)
        {
            DownloadTypeFilter = _args.Value;
            await Downloadgrid.Refresh();
        }

        /// <summary>
        /// Maps a download type id to its localized name. Null, or any value other than the three
        /// known types, gives an empty string; for example, an id equal to
        /// ConstExportDownloadType.CSV gives the StatisticsPageDownloadTypeCSV resource.
        /// </summary>
        private string getDownloadTypeName(int? _downloadtype)
        {
            string _downloadtypeName = string.Empty;

            if (_downloadtype == (int)ConstExportDownloadType.Database)
            {
                _downloadtypeName = StrRec["StatisticsPageDownloadTypeDatabase"];
            }
            else if (_downloadtype == (int)ConstExportDownloadType.CSV)
            {
                _downloadtypeName = StrRec["StatisticsPageDownloadTypeCSV"];
            }
            else if (_downloadtype == (int)ConstExportDownloadType.Images)
            {
                _downloadtypeName = StrRec["StatisticsPageDownloadTypeImages"];
            }

            return _downloadtypeName;
        }

        /// <summary>
        /// Maps a request status id to its localized name in the same way, covering five states.
        /// Null or an unknown value gives an empty string, which leaves the cell blank.
        /// </summary>
        private string getStatus(int? _status)
        {
            string _statusname = string.Empty;

            if (_status == (int)ConstRequestStatus.Requested)
            {
                _statusname = StrRec["StatisticsPageStatusrequested"];
            }
            else if (_status == (int)ConstRequestStatus.InPreparation)
            {
                _statusname = StrRec["StatisticsPageStatusinpreparation"];
            }
            else if (_status == (int)ConstRequestStatus.Ready)
            {
                _statusname = StrRec["StatisticsPageStatusready"];
            }
            else if (_status == (int)ConstRequestStatus.Downloaded)
            {
                _statusname = StrRec["StatisticsPageStatusdownloaded"];
            }
            else if (_status == (int)ConstRequestStatus.DownloadOverdue)
            {
                _statusname = StrRec["StatisticsPageStatusdownloadoverdue"];
            }
            return _statusname;
        }

        /// <summary>
        /// Runs the whole download flow for one row. It first claims the export, then polls until
        /// the job finishes, then hands the file to the browser. It does not return until
        /// DateFinished is set in the database.
        /// </summary>
        private async Task Download(ExportDownload _downloadrecord)
        {
            // One DataAccess instance is used for every update and refresh in this call, so the
            // row object stays tied to it throughout.
            DataAccess _da = new DataAccess(Configuration, SignalOutput);

            bool _trydownload = true;

            //Check if Download is already finished, because there is an initiated download job which is not finished within 48h it is locked and left
            //in this state
            if (_downloadrecord.DateFinished != null)
            {
                await SingleMessageBoxAsync("Download bereits erfolgt! Bitte neu anstoßen!");
                return;
            }

            // Only a record with no start time is claimed: it gets the current UTC time from the
            // data layer and the main export process id, and both are saved at once.
            if (_downloadrecord.DateStarted == null)
            {
                _downloadrecord.DateStarted = _da.DataWithChangeRequest.GetUTCTime;

                _downloadrecord.ProcessIDExportJob = DatabaseTools.GetMainProcessIDForExportJobs();

                _da.DataWithChangeRequest.AppendUpdate(_downloadrecord);

                _da.SubmitChanges();
            }

            while (_trydownload)
            {
                // Runs only while a process id is recorded. The check is repeated on every pass,
                // so a job that dies while the loop waits is noticed on a later pass.
                if (_downloadrecord.ProcessIDExportJob != null)
                {
                    //Check current process status
                    bool _processstillrunning = DatabaseTools.CheckProcessIDExportJobsStillRunningAndFailureCounter((int)_downloadrecord.ProcessIDExportJob);

                    // A process that is no longer running clears both start fields. Later passes
                    // then skip this check and only poll, unless a refreshed record brings a new
                    // process id.
                    if (_processstillrunning == false)
                    {
                        //Process has ended, but no export - reset
                        _downloadrecord.DateStarted = null;
                        _downloadrecord.ProcessIDExportJob = null;

                        _da.DataWithChangeRequest.AppendUpdate(_downloadrecord);

                        _da.SubmitChanges();
                    }
                }

                // Waits 10 seconds between checks, then reads the record again: the export job
                // sets DateFinished in the database. The loop ends once it is set.
                await Task.Delay(10000);
                _da.DataWithChangeRequest.Refresh(_downloadrecord);

                if (_downloadrecord.DateFinished != null)
                {
                    _trydownload = false;
                }
            }

            // No file path means nothing is sent to the browser, even though the loop has ended.
            if (_downloadrecord.FileLocationServer != null)
            {
                // Only the file name goes into the URL, so the server folder path is not exposed
                // to the browser.
                string? _filename = Path.GetFileName(_downloadrecord.FileLocationServer);

                if (_filename != null)
                {
                    try
                    {
                        // forceLoad makes the browser send a real HTTP request to the API route
                        // instead of routing it inside the Blazor app, which is what starts the
                        // file download.
                        Navigation.NavigateTo($"api/system/downloadfile/{_filename}", forceLoad: true);

                        // Waits 30 seconds so the browser can fetch the file before the server
                        // copy is removed.
                        await Task.Delay(30000);

                        System.IO.File.Delete(_downloadrecord.FileLocationServer);
                    }
                    catch (Exception ex)
                    {
                        // Any failure in navigating, waiting or deleting is shown to the user with
                        // the full exception text, and the file may then remain on the server.
                        await SingleMessageBoxAsync($"Error: {ex}");
                    }
                }
            }                
        }
    }
}
