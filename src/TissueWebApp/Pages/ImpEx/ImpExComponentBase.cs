/*
 * Backs a page that exports and imports rows of nine settings tables as XML. Each table appears as
 * a one-row master grid whose detail grid lists the table's rows, read by ReadAll through a
 * generic EntityManagement. Export takes the detail grid's selected rows, serialises them through
 * ImpExManagement and hands the text to the browser's impex.download. Import first stores, in
 * pendingImport, a function bound to the table's row type and opens the file dialog; the dialog's
 * OK reads the chosen file through impex.readFile and runs that function.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.ImpEx
{
    /// <summary>
    /// /ImportExport: each settings table expands to its rows; the ticked rows are exported as an XML
    /// file, and such a file is imported through the dialog's #fileInput.
    /// </summary>
    public class ImpExComponentBase : ComponentBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject]
        protected IJSRuntime JS { get; set; }

        [Inject]
        protected IStringLocalizer<StringResources> Localizer { get; set; }

        /// <summary>
        /// Success and error text of the last export or import; each outcome sets both, one of them
        /// to an empty string.
        /// </summary>
        protected string UI_Response { get; set; }
        protected string UI_ErrorResponse { get; set; }

        protected List<string> ToolbarItems { get; } = new();

        /// <summary>
        /// Each list holds one master row with an Id and the table name, e.g. Table(2, "FormTypes")
        /// gives one row with Id 2; the lists are built once per component instance.
        /// </summary>
        protected List<TableSelection> TableEditCheck { get; } = Table(1, "EditCheck");
        protected List<TableSelection> TableFormType { get; } = Table(2, "FormTypes");
        protected List<TableSelection> TableFormSelectionList { get; } = Table(3, "FormSelectionLists");
        protected List<TableSelection> TableRecordTypes { get; } = Table(4, "RecordTypes");
        protected List<TableSelection> TableSettings_System { get; } = Table(5, "Settings_System");
        protected List<TableSelection> TableUserRoles { get; } = Table(6, "UserRoles");
        protected List<TableSelection> TableUserPermissions { get; } = Table(7, "UserPermissions");
        protected List<TableSelection> TableUserRolePermissionsAssignment { get; } = Table(8, "UserRolePermissionsAssignment");
        protected List<TableSelection> TableUserProfiles { get; } = Table(9, "UserProfiles");

        private static List<TableSelection> Table(int id, string name) => new() { new TableSelection { Id = id, TableName = name } };

        protected List<EditCheck> AllEditChecks { get; set; }
        protected List<FormType> AllFormTypes { get; set; }
        protected List<FormSelectionList> AllFormSelectionLists { get; set; }
        protected List<RecordType> AllRecordTypes { get; set; }
        protected List<SettingsSystem> AllSettings_System { get; set; }
        protected List<UserRole> AllUserRoles { get; set; }
        protected List<UserPermission> AllUserPermissions { get; set; }
        protected List<UserRolePermissionsAssignment> AllUserRolesPermissionsAssignments { get; set; }
        protected List<UserProfile> AllUserProfiles { get; set; }

        /// <summary>
        /// Set by the page's grids; a detail grid that has not rendered leaves its field null,
        /// which Export treats as an empty selection.
        /// </summary>
        protected SfGrid<EditCheck> refEditChecks;
        protected SfGrid<FormType> refFormTypes;
        protected SfGrid<FormSelectionList> refFormSelectionLists;
        protected SfGrid<RecordType> refRecordTypes;
        protected SfGrid<SettingsSystem> refSettings_System;
        protected SfGrid<UserRole> refUserRoles;
        protected SfGrid<UserPermission> refUserPermissions;
        protected SfGrid<UserRolePermissionsAssignment> refUserRolePermissionsAssignment;
        protected SfGrid<UserProfile> refUserProfiles;
        protected SfGrid<TableSelection> refTablesEditCheck;
        protected SfGrid<TableSelection> refTables;

        protected bool IsOpen { get; set; }
        protected ElementReference fileInput;
        protected SfDialog FileInputDialog { get; set; }

        /// <summary>The table selected in the page, and the import the dialog's OK reads the file into.</summary>
        protected TableSelection SelectedTable { get; set; }
        /// <summary>
        /// A single slot: the last opened import replaces any earlier one, and CancelImportDialog
        /// clears it.
        /// </summary>
        private Func<string, bool> pendingImport;

        protected override void OnInitialized() => ReadAll();

        private List<T> Rows<T>() where T : class => new EntityManagement<T>(HttpContextAccessor).RetrieveAll();

        private void ReadAll()
        {
            AllEditChecks = Rows<EditCheck>();
            AllFormTypes = Rows<FormType>();
            AllFormSelectionLists = Rows<FormSelectionList>();
            AllRecordTypes = Rows<RecordType>();
            AllSettings_System = Rows<SettingsSystem>();
            AllUserRoles = Rows<UserRole>();
            AllUserPermissions = Rows<UserPermission>();
            AllUserRolesPermissionsAssignments = Rows<UserRolePermissionsAssignment>();
            AllUserProfiles = Rows<UserProfile>();
        }

        /// <summary>
        /// Expanding any table re-reads all nine, so its detail grid shows current rows, e.g. after
        /// an import.
        /// </summary>
        protected void RowExpanded(DetailsExpandedEventArgs<TableSelection> args) => ReadAll();
        protected void OnRowSelected(RowSelectEventArgs<TableSelection> args) => SelectedTable = args.Data;
        protected void OnRowDeselected(RowDeselectEventArgs<TableSelection> args) => SelectedTable = null;

        private async Task Export<T>(SfGrid<T> grid)
        {
            // A null grid and an empty selection both end in the no-tables-selected message, and
            // nothing is downloaded.
            var rows = grid == null ? new List<T>() : await grid.GetSelectedRecordsAsync();
            if (rows.Count == 0)
            {
                (UI_Response, UI_ErrorResponse) = ("", Localizer["ImpexNoTablesSelectedForTransfer"]);
                return;
            }
            // The file name is the row type's name, e.g. FormType rows download as FormType.xml.
            await JS.InvokeVoidAsync("impex.download", typeof(T).Name + ".xml", ImpExManagement.Export(rows));
            (UI_Response, UI_ErrorResponse) = (typeof(T).Name + ": " + rows.Count + " exportiert", "");
        }

        private async Task OpenImport<T>() where T : class, new()
        {
            // Only the row type is fixed here; the file is read later, when the dialog's OK runs
            // this function.
            pendingImport = xml => new ImpExManagement(HttpContextAccessor).Import<T>(xml);
            IsOpen = true;
            // IsOpen is set either way; the dialog is shown through its reference only when that
            // reference exists.
            if (FileInputDialog != null) await FileInputDialog.ShowAsync();
        }

        protected Task ExportSettingsForEditChecks(MouseEventArgs args) => Export(refEditChecks);
        /// <summary>
        /// Opener of the EditCheck import; for every table the dialog's OK is
        /// ImportSettingsForEditChecks below, which runs whatever import was opened.
        /// </summary>
        protected Task OpenImportDialog(MouseEventArgs args) => OpenImport<EditCheck>();
        protected Task ExportSettingsForFormTypes(MouseEventArgs args) => Export(refFormTypes);
        protected Task ImportSettingsForFormTypes(MouseEventArgs args) => OpenImport<FormType>();
        protected Task ExportSettingsForFormSelectionLists(MouseEventArgs args) => Export(refFormSelectionLists);
        protected Task ImportSettingsForFormSelectionLists(MouseEventArgs args) => OpenImport<FormSelectionList>();
        protected Task ExportSettingsForRecordTypes(MouseEventArgs args) => Export(refRecordTypes);
        protected Task ImportSettingsForRecordTypes(MouseEventArgs args) => OpenImport<RecordType>();
        protected Task ExportSettingsForSettingsSystem(MouseEventArgs args) => Export(refSettings_System);
        protected Task ImportSettingsForSettingsSystem(MouseEventArgs args) => OpenImport<SettingsSystem>();
        protected Task ExportSettingsForUserRoles(MouseEventArgs args) => Export(refUserRoles);
        protected Task ImportSettingsForUserRoles(MouseEventArgs args) => OpenImport<UserRole>();
        protected Task ExportSettingsForUserPermissions(MouseEventArgs args) => Export(refUserPermissions);
        protected Task ImportSettingsForUserPermissions(MouseEventArgs args) => OpenImport<UserPermission>();
        protected Task ExportSettingsForUserRolePermissionsAssignment(MouseEventArgs args) => Export(refUserRolePermissionsAssignment);
        protected Task ImportSettingsForUserRolePermissionsAssignment(MouseEventArgs args) => OpenImport<UserRolePermissionsAssignment>();
        protected Task ExportSettingsForUserProfiles(MouseEventArgs args) => Export(refUserProfiles);
        protected Task ImportSettingsForUserProfiles(MouseEventArgs args) => OpenImport<UserProfile>();

        /// <summary>The dialog's OK: reads the chosen file into the table the import was opened for.</summary>
        protected async Task ImportSettingsForEditChecks(MouseEventArgs args)
        {
            // The file text comes from the browser through the dialog's file input element.
            var xml = await JS.InvokeAsync<string>("impex.readFile", fileInput);
            // With no pending import the file is imported as EditCheck rows. A true result reloads
            // all tables so the grids show the imported rows; false shows the localized XML
            // validation error.
            if ((pendingImport ?? (x => new ImpExManagement(HttpContextAccessor).Import<EditCheck>(x)))(xml))
            {
                ReadAll();
                (UI_Response, UI_ErrorResponse) = ("Import abgeschlossen", "");
            }
            else
            {
                (UI_Response, UI_ErrorResponse) = ("", Localizer["ImpexXmlValidationError"]);
            }
            // Runs after success and failure alike, so the dialog closes and the slot is cleared
            // either way.
            await CancelImportDialog(args);
        }

        protected async Task CancelImportDialog(MouseEventArgs args)
        {
            IsOpen = false;
            // Cleared so the next import must be opened again with its table.
            pendingImport = null;
            if (FileInputDialog != null) await FileInputDialog.HideAsync();
        }
    }
}
