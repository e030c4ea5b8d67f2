using System.Data;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data;
using Microsoft.AspNetCore.Http;
using System.Text.Json;
using System.Xml;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Grids;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Misc;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using System.Xml.Linq;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Blazor.Data;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// Class representing base functionality for record handling in the recipients table.
    /// </summary>
    [Authorize(Policy = "Permissions.Records.View")]
    public partial class RecordsBaseEm : ComponentBase
    {
        #region user settings grid

        protected int pageStatus = (int)PageStatusEnum.list;
        protected string OperationName = "";

        protected string activeFormName = "";
        protected string formTitle = "";
        /// <summary>
        /// Column widths and settings are keyed per module. settingModuleName is the key for the
        /// recipient grid and settingModuleNameOP for the surgery grid.
        /// </summary>
        private Dictionary<string, string> storedWidths { get; set; } = new Dictionary<string, string>();
        private Dictionary<string, Dictionary<string, string>> StoredSettings { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        private Dictionary<string, string> storedWidthsOP { get; set; } = new Dictionary<string, string>();
        private Dictionary<string, Dictionary<string, string>> StoredSettingsOP { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Each dictionary in this list is keyed by a module name, the same shape loadSyncSettings
        /// returns.
        /// </summary>
        private List<Dictionary<string, Dictionary<string, string>>> allStoredSettings { get; set; } = new List<Dictionary<string, Dictionary<string, string>>>();

        private string settingModuleName { get; set; } = "RecordsEm";

        private string settingModuleNameOP { get; set; } = "RecordsEm_OP";

        /// <summary>
        /// Contains all filter criterias of the SfGrid
        /// </summary> 
        private List<PredicateModel<object>> predicates = new List<PredicateModel<object>>();

        /// <summary>
        /// Filter predicates per module name. A null value means the filters for that module were
        /// cleared.
        /// </summary>
        private Dictionary<string, List<PredicateModel<object>>> filter { get; set; } = new Dictionary<string, List<PredicateModel<object>>>();
        private Dictionary<string, List<PredicateModel<object>>> foundFilterSetting = new Dictionary<string, List<PredicateModel<object>>>();

        private List<Dictionary<string, List<PredicateModel<object>>>> allfoundFilterSettings { get; set; } = new List<Dictionary<string, List<PredicateModel<object>>>>();
        private Dictionary<string, List<PredicateModel<object>>> foundFilterSettings2 { get; set; } = new Dictionary<string, List<PredicateModel<object>>>();

        /// <summary>
        /// Handler for SfGrid filtering activity
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected async Task _OnFilterApplied(FilteredEventArgs args)
        {
            // Null predicates mean the grid's filters were cleared. The stored entry for this
            // module is then set to null rather than removed, and only if an entry already exists.
            if (args.FilterPredicates == null)
            {
                // With no entry for this module, clearing adds nothing, but the unchanged list is
                // still stored again below.
                if (foundFilterSetting.ContainsKey(settingModuleName))
                {
                    predicates = args.FilterPredicates;
                    foundFilterSetting.Remove(settingModuleName);
                    foundFilterSetting.Add(settingModuleName, predicates);
                }
            }
            else
            {
                // On the first filter for this module, the incoming predicates are stored as they
                // are. The merge below then compares the list with itself and changes nothing.
                if (!foundFilterSetting.ContainsKey(settingModuleName))
                {
                    foundFilterSetting.Add(settingModuleName, args.FilterPredicates);
                }

                // A missing key would give a default pair with a null Value. The Add above makes
                // sure the key exists here, so a null Value comes only from an earlier clear.
                var tempSetting = foundFilterSetting.Where(o => o.Key == settingModuleName).FirstOrDefault();
                predicates = args.FilterPredicates;
                // A null entry comes from an earlier clear. It is replaced outright instead of
                // being merged.
                if (tempSetting.Value == null)
                {
                    foundFilterSetting.Remove(settingModuleName);
                    foundFilterSetting.Add(settingModuleName, predicates);
                }
                else
                {
                    // This merge keeps one predicate per field. A new predicate replaces the
                    // stored one for the same Field, and predicates on fields missing from this
                    // event stay stored. For example, stored {Name, Date} plus incoming {Date'}
                    // gives {Name, Date'}.
                    foreach (var predicate in predicates)
                    {
                        // Contains uses the predicate type's equality, so an identical predicate
                        // is neither removed nor added twice.
                        if (!tempSetting.Value.Contains(predicate))
                        {
                            // Only the first stored predicate with this Field is replaced. The
                            // merge itself never adds a second one.
                            var fM = tempSetting.Value.Where(o => o.Field == predicate.Field).FirstOrDefault();
                            if (fM != null)
                            {
                                tempSetting.Value.Remove(fM);
                            }
                            tempSetting.Value.Add(predicate);
                        }
                    }

                    // Remove then Add puts the same list back under the key. tempSetting.Value is
                    // the list already stored, so the edits above have already changed it in
                    // place.
                    foundFilterSetting.Remove(settingModuleName);
                    foundFilterSetting.Add(settingModuleName, tempSetting.Value);
                }
                
                // Dictionary uses reference equality, and foundFilterSetting is always the same
                // instance. The list therefore holds it at most once, and Remove plus Add only
                // moves it to the end.
                if (!allfoundFilterSettings.Contains(foundFilterSetting))
                {
                    allfoundFilterSettings.Add(foundFilterSetting);
                }
                else
                {
                    allfoundFilterSettings.Remove(foundFilterSetting);
                    allfoundFilterSettings.Add(foundFilterSetting);
                }
            }

            // The whole list of filter dictionaries is serialized and stored. The later refresh
            // runs even when serializing or storing throws.
            try
            {
                var json = System.Text.Json.JsonSerializer.Serialize(allfoundFilterSettings);
                this.StoreFilters(json);
            }
            catch (Exception) 
            {
            }
            // The grid re-reads its filtered rows after the filter settings are stored.
            await sfgridRecords.GetFilteredRecordsAsync(false);
        }

        /// <summary>
        /// Displayed name of selected grid filter
        /// </summary>
        protected string selectedFilterName { get; set; } = "Kein Filter";

        /// <summary>
        /// Message that is displayed after requesting to delete an existing recipient
        /// </summary>
        protected string EmpfDeleteMessage = "Soll dieser Empfänger wirklich gelöscht werden?";

        /// <summary>
        /// Styling for delete message
        /// </summary>
        protected string dialogFontColor = "color:#000 !important;";

        /// <summary>
        /// disables DeleteButton
        /// </summary>
        protected bool DeleteDisabled { get; set; } = true;

        /// <summary>
        /// Get/Set index of the selected recipient row
        /// </summary>
        protected int selectedRowIndexRecipients = -1;

        /// <summary>
        /// Get/Set index of the selected surgery row
        /// </summary>
        protected int selectedRowIndexSurgeries = -1;

        /// <summary>
        /// Get/Set record number of the saved selected surgery
        /// </summary>
        protected long saveSelectedSurgeryRecordNumber = -1L;

        /// <summary>
        /// Gets/Sets whether comments save button is disabled, default state is true
        /// </summary>
        public bool bCommentsSaveButtonDisabled { get; set; } = true;

        /// <summary>
        /// Gets/Sets whether surgery open button is disabled, default state is true
        /// </summary>
        public bool bOpenOpButtonDisabled { get; set; } = true;

        /// <summary>
        /// Gets/Sets whether the status change button (OP abgeschlossen?) is disabled, default state is true
        /// </summary>
        public bool bChangeOpStatButtonDisabled { get; set; } = true;

        /// <summary>
        /// Gets/Sets whether the surgery add button is disabled, default state is true
        /// </summary>
        public bool bAddOpButtonDisabled { get; set; } = true;

        /// <summary>
        /// Gets/Sets whether the surgery delete button is disabled, default state is true
        /// </summary>
        public bool bDeleteOpButtonDisabled { get; set; } = true;
        #endregion
        #region grid variables

        /// <summary>
        /// Contains "query details"
        /// </summary>
        protected string queryDetails = "";



        #endregion

        #region Details Tabs
        // Definitions used for rich text editors within details tabs

        /// <summary>
        /// Defines the tools used in the rich text editors
        /// </summary>
        protected List<ToolbarItemModel> Tools = new List<ToolbarItemModel>()
        {
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Bold },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Italic },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Underline },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.StrikeThrough },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.FontColor },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.BackgroundColor },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Undo },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Redo },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Formats },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Alignments },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.Image },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.CreateLink },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.CreateTable },
                new ToolbarItemModel() { Command = Syncfusion.Blazor.RichTextEditor.ToolbarCommand.SuperScript }
        };

        /// <summary>
        /// Dictionary containing lists of currently edited comments per tab (key - tab name, value - list of currently edited comment objects)
        /// </summary>
        protected Dictionary<string, List<Kommentare>> itemsInEdition { get; set; } = new Dictionary<string, List<Kommentare>>();


        /// <summary>
        /// List of currently edited comment object
        /// </summary>
        protected List<Kommentare> itemInEdition { get; set; } = new List<Kommentare>();

        /// <summary>
        /// Contains the patient comment
        /// </summary>
        protected string PatientComment = "";

        /// <summary>
        /// Contains the patient comment as it is displayed
        /// </summary>
        protected string patientComment = "";
        /// <summary>
        /// Contains the patient comment as it is in the database
        /// </summary>
        protected string patientCommentFromDb = "";

        /// <summary>
        /// Lists currently edited comments  (kept for backup)
        /// </summary>
        protected List<Kommentare> commentsBuffer { get; set; } = new List<Kommentare>();

        #endregion

        #region flags


        /// <summary>
        /// Determines if comments toggle button should be displayed
        /// </summary>
        protected bool showCommentsToggleButton { get; set; } = true;


        #endregion

        #region data access

        /// <summary>
        /// Records match on label, label text 5 and label date 1, not on RecordNumber. Two records
        /// with equal values in these three fields both match.
        /// </summary>
        bool MatchesSelectedRecord(PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record o)
        {
            return (o.RecordLabel == SelectedRecord.RecordLabel && o.RecordLabelText5 == SelectedRecord.RecordLabelText5 && o.RecordLabelDate1 == SelectedRecord.RecordLabelDate1);
        }

        /// <summary>
        /// Uses the same three-field comparison as MatchesSelectedRecord.
        /// </summary>
        bool MatchesSelectedRecordLabel(PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record o)
        {
            return (o.RecordLabel == SelectedRecord.RecordLabel && o.RecordLabelText5 == SelectedRecord.RecordLabelText5 && o.RecordLabelDate1 == SelectedRecord.RecordLabelDate1);
        }
        #endregion

        #region search

        /// <summary>
        /// Text of the button that shows all entries
        /// </summary>

        public string buttontext { get; set; } = "alle Einträge anzeigen";

        /// <summary>
        /// Search string
        /// </summary>

        protected string searchString { get; set; } = "";
        #endregion

        private List<Dictionary<string, SearchedEventArgs>> allFoundSearchSettings { get; set; } = new List<Dictionary<string, SearchedEventArgs>>();

        /// <summary>
        /// Query to be used for binding grid data
        /// </summary>
        
        protected Query GridQuery = new Query();

        private async Task LoadGridLayoutAfterRender(bool firstRender)
        {
            // load custom (Syncfusion specific) grid content
            if (firstRender)
            {
                // fill custom columns
                try
                {
                    // An empty root element is the fallback when the record type has no layout, so
                    // LoadXml always gets a well-formed document. If loading fails, the exception
                    // is caught and GridCustomColumns may remain unset.
                    string sTemp = "<CustomColumns/>";
                    if (this.SelectedRecordType.CustomGridLayout != null)
                    {
                        sTemp = this.SelectedRecordType.CustomGridLayout.ToString();
                    }
                    this.GridCustomColumns = new XmlDocument();
                    this.GridCustomColumns.LoadXml(sTemp);
                }
                catch (Exception)
                {
                }

                // fill custom columns
                try
                {
                    // Same fallback for the surgery grid. A failure here does not stop the
                    // settings load below.
                    string sTemp = "<CustomColumns/>";
                    if (this.SurgeryRecordType.CustomGridLayout != null)
                    {
                        sTemp = this.SurgeryRecordType.CustomGridLayout.ToString();
                    }
                    this.GridCustomColumnsSurgery = new XmlDocument();
                    this.GridCustomColumnsSurgery.LoadXml(sTemp);
                }
                catch (Exception)
                {
                }

                // User settings are looked up by the value of the EmployeeID claim on the current
                // HTTP user.
                List<Dictionary<string, Dictionary<string, string>>>? userSettings = SyncHelper.loadSyncSettings(this.HttpContextAccessor.HttpContext.User.Claims.FirstOrDefault(c => c.Type == "EmployeeID")?.Value);

                if (userSettings != null)
                {
                    // The first dictionary containing the module key is taken whole and replaces
                    // StoredSettings. Later dictionaries with the same key are ignored.
                    var templist = userSettings.Where(o => o.ContainsKey(settingModuleName)).FirstOrDefault();

                    // With no stored settings for this module, the initial empty dictionary is
                    // kept.
                    if (templist != null)
                    {
                        StoredSettings = templist;
                    }

                    // The surgery grid settings are found by their own key in the same loaded
                    // list.
                    templist = userSettings.Where(o => o.ContainsKey(settingModuleNameOP)).FirstOrDefault();

                    if (templist != null)
                    {
                        this.StoredSettingsOP = templist;
                    }
                }
                // Fields changed after the first render are not shown until a re-render, so one is
                // requested here.
                StateHasChanged();

                this.searchString = GetSearchString();
            }
        }

        /// <summary>
        /// Shows surgery preview
        /// </summary>
        /// <returns></returns>

        protected MarkupString GetSurgeryPreview()
        {
            DataPreviewRenderer pR = new DataPreviewRenderer(this.HttpContextAccessor);
            // Shown as the preview whenever no recipient or surgery is selected.
            string sRendered = "Bitte wählen Sie einen Eintrag aus der Liste aus.";
            if (this.SelectedRecordSurgery != null)
            {
                // The surgery and patient previews pass the same first argument to
                // GetRenderedOutput. Only the record number differs.
                sRendered = pR.GetRenderedOutput(98, SelectedRecordSurgery.RecordNumber);
            }

            // MarkupString puts the rendered text into the page as HTML without encoding it. The
            // placeholder text is inserted the same way.
            MarkupString r = new MarkupString(sRendered);
            return r;
        }

        /// <summary>
        /// Shows donor recipient preview
        /// </summary>
        /// <returns></returns>
        protected MarkupString GetPatientPreview()
        {
            DataPreviewRenderer pR = new DataPreviewRenderer(this.HttpContextAccessor);
            string sRendered = "Bitte wählen Sie einen Eintrag aus der Liste aus.";
            if (this.SelectedRecord != null)
            {
                // The preview follows SelectedRecord and is built again on every call, with a new
                // renderer each time.
                sRendered = pR.GetRenderedOutput(98, SelectedRecord.RecordNumber);
            }

            MarkupString r = new MarkupString(sRendered);
            return r;
        }
    }
}
