/*
 * Runs the record-type grid: each add or edit copies the row into the dialog's fields and loads
 * its column layout into the shared CustomGridXML.xDoc, from which the column editor builds its
 * rows when it initializes. On save the editor's rows are checked for a Records field assigned
 * twice, written back as XML and stored with the dialog's values; on delete a database refusal
 * keeps the type. After a save or delete the list is reloaded. Because the editor reads
 * CustomGridXML only in OnInitialized, the layout has to be placed there before the editor is
 * created.
 */
using System.Xml;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// Record types: the dialog edits short name, long name, active and (in the column editor) the
    /// list columns, saved as the &lt;CustomColumns&gt; XML the record list reads.
    /// </summary>
    public class RecordTypeBase : ToastBase
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Inject]
        protected IStringLocalizer<StringResources> Localizer { get; set; }

        /// <summary>
        /// Bound to the grid and reloaded from the store after each save or delete.
        /// </summary>
        protected List<RecordType> RecordTypes { get; set; }
        protected List<object> ToolbarItems { get; set; } = new List<object> { "Add", "Edit", "Delete" };
        protected DialogSettings DialogParams { get; set; } = new DialogSettings();
        /// <summary>
        /// Set at the start of an add or edit and read at save time to choose between Add and
        /// Update.
        /// </summary>
        protected bool isAddOperation;
        /// <summary>
        /// Dialog copies of the edited row's fields; the save writes them back into args.Data.
        /// </summary>
        protected string RecordTypeName;
        protected string RecordTypeLongName;
        protected bool isActive;
        /// <summary>
        /// Captured reference to the column editor in the dialog; when it is null the save leaves
        /// the type's stored layout as it is and skips the duplicate check.
        /// </summary>
        protected CustomGridEditorComponent CustomGridEditorComponentRef;
        protected SfGrid<RecordType> RecordTypeGrid;
        protected string ErrResponseMessage;

        protected override void OnInitialized()
        {
            RecordTypes = new RecordTypeManagement(HttpContextAccessor).RetrieveAll();
        }

        public async Task ActionBeginHandlerAsync(ActionEventArgs<RecordType> args)
        {
            // Clears the message of an earlier failed save on every grid action.
            ErrResponseMessage = "";
            if (args.RequestType == GridAction.Add || args.RequestType == GridAction.BeginEdit)
            {
                isAddOperation = args.RequestType == GridAction.Add;
                // An add takes the new row from Data, an edit the existing one from RowData; a
                // type without IsActive set starts active.
                RecordType row = isAddOperation ? args.Data : args.RowData;
                RecordTypeName = row?.RecordTypeShortName;
                RecordTypeLongName = row?.RecordTypeLongName;
                isActive = row?.IsActive ?? true;
                // A fresh document each time, so the editor never shows the columns of a
                // previously opened type; an empty layout leaves it without a root and thus
                // without columns.
                CustomGridXML.xDoc = new XmlDocument();
                if (!string.IsNullOrWhiteSpace(row?.CustomGridLayout))
                    CustomGridXML.xDoc.LoadXml(row.CustomGridLayout);
            }
            else if (args.RequestType == GridAction.Save)
            {
                // Example: two columns both showing RecordNumber cancel the save and keep the
                // dialog open with this message; columns with no field chosen are not counted.
                if (CustomGridEditorComponentRef != null && CustomGridEditorComponentRef.HasDuplicateValueColumns())
                {
                    ErrResponseMessage = Localizer["RecordTypePageLayoutDuplicateValueColumnAssignmentErrMessageAfterSaveTry"];
                    args.Cancel = true;
                    return;
                }
                var recordType = args.Data;
                recordType.RecordTypeShortName = RecordTypeName;
                recordType.RecordTypeLongName = RecordTypeLongName;
                recordType.IsActive = isActive;
                if (CustomGridEditorComponentRef != null)
                    recordType.CustomGridLayout = CustomGridEditorComponentRef.GetCustomGridLayout();
                var management = new RecordTypeManagement(HttpContextAccessor);
                if (isAddOperation)
                {
                    // A new type gets its own GUID and variation GUID and is visible, the default
                    // variant and creatable by users.
                    recordType.RecordTypeGuid = Guid.NewGuid();
                    recordType.RecordTypeVariationGuid = Guid.NewGuid();
                    recordType.IsVisible = true;
                    recordType.IsDefaultVariant = true;
                    recordType.IsCreatableByUser = true;
                    management.Add(recordType);
                }
                else
                {
                    management.Update(recordType);
                }
            }
            else if (args.RequestType == GridAction.Delete)
            {
                // A database refusal cancels the grid action, so the row stays in the grid, and
                // the toast names the type.
                try
                {
                    new RecordTypeManagement(HttpContextAccessor).Delete(args.Data);
                }
                catch (DbUpdateException)
                {
                    // Records, status values or form memberships still refer to the type: it stays.
                    args.Cancel = true;
                    await ShowToast(Localizer["RecordTypePageRecordType"], args.Data?.RecordTypeShortName + " nicht gelöscht: noch verwendet", true);
                }
            }
            await Task.CompletedTask;
        }

        public async Task ActionCompleteHandlerAsync(ActionEventArgs<RecordType> args)
        {
            if (args.RequestType == GridAction.Save || args.RequestType == GridAction.Delete)
            {
                // The list is reloaded from the store rather than patched, so the grid shows what
                // was stored; a save's toast names the type, a delete's toast has no name.
                RecordTypes = new RecordTypeManagement(HttpContextAccessor).RetrieveAll();
                await ShowToast(Localizer["RecordTypePageRecordType"], args.RequestType == GridAction.Save ? args.Data?.RecordTypeShortName : "");
            }
        }
    }

    /// <summary>
    /// Edits the list columns of a record type: one row per column with its header text and the
    /// Records field it shows; a field may be assigned only once.
    /// </summary>
    public class CustomGridEditorComponentBase : ComponentBase
    {
        /// <summary>The Records fields a list column can show.</summary>
        protected static readonly List<string> RecordTableFields = new List<string> { "RecordNumber", "DateCreated", "RecordLabel",
            "RecordLabelText1", "RecordLabelText2", "RecordLabelText3", "RecordLabelText4", "RecordLabelText5", "RecordLabelText6", "RecordLabelText7",
            "RecordLabelText8", "CalculatedColumn1", "CalculatedColumn2", "CalculatedColumn3", "CalculatedColumn4", "CalculatedColumn5",
            "TypeRecordId", "RecordLabelDate1", "RecordLabelDate2", "RecordStatus" };

        [Inject]
        protected IStringLocalizer<StringResources> Localizer { get; set; }

        protected string ErrResponseMessage;
        /// <summary>
        /// Rows of the column editor; CustomGridXML.customgriddatasource is set to this same list
        /// object, so both see the grid's edits.
        /// </summary>
        protected List<CustomGridData> customgriddatasource = new List<CustomGridData>();
        protected List<object> ToolbarItems = new List<object> { "Add", "Edit", "Delete", "Update", "Cancel" };
        protected SfGrid<CustomGridData> CurstomGrid;
        /// <summary>
        /// Choices for the field dropdown: the same list object as RecordTableFields.
        /// </summary>
        protected List<string> EditTemplateDLLColumnItemsFromRecordTabel = RecordTableFields;
        protected Syncfusion.Blazor.DropDowns.SfDropDownList<string, string> CustomGridDDLRef;

        /// <summary>Reads the columns from the layout the record-type dialog has put into CustomGridXML.</summary>
        protected override void OnInitialized()
        {
            // Each Column element becomes a row; a missing HeaderText or ValueColumn gives null,
            // and a document without a CustomColumns root gives no rows.
            customgriddatasource = new List<CustomGridData>();
            foreach (XmlNode column in CustomGridXML.xDoc?.SelectNodes("CustomColumns/Column")?.Cast<XmlNode>() ?? Enumerable.Empty<XmlNode>())
            {
                customgriddatasource.Add(new CustomGridData
                {
                    headerText = column.SelectSingleNode("HeaderText")?.InnerText,
                    valueColumn = column.SelectSingleNode("ValueColumn")?.InnerText,
                    allCustomFieldsFromRecordTable = RecordTableFields
                });
            }
            CustomGridXML.customgriddatasource = customgriddatasource;
        }

        public bool HasDuplicateValueColumns()
        {
            // Rows with no field are skipped; any field used by two or more rows makes this true.
            // Example: RecordNumber, RecordNumber and an empty row give true; RecordNumber and
            // DateCreated give false.
            return customgriddatasource.Where(c => !string.IsNullOrEmpty(c.valueColumn)).GroupBy(c => c.valueColumn).Any(g => g.Count() > 1);
        }

        /// <summary>The columns as &lt;CustomColumns&gt;&lt;Column&gt;&lt;HeaderText/&gt;&lt;ValueColumn/&gt;&lt;/Column&gt;…</summary>
        public string GetCustomGridLayout()
        {
            // Rows are written in grid order and null texts become empty elements, so reading the
            // layout back yields empty strings rather than nulls. Example: one row with header
            // "No." and field RecordNumber gives one Column holding those two texts; no rows give
            // an empty CustomColumns root.
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("CustomColumns"));
            foreach (var c in customgriddatasource)
            {
                var column = root.AppendChild(doc.CreateElement("Column"));
                column.AppendChild(doc.CreateElement("HeaderText")).InnerText = c.headerText ?? "";
                column.AppendChild(doc.CreateElement("ValueColumn")).InnerText = c.valueColumn ?? "";
            }
            // The written layout becomes the shared document too, so an editor initialized later
            // starts from it.
            CustomGridXML.xDoc = doc;
            return doc.OuterXml;
        }

        /// <summary>A field already shown by another column is refused.</summary>
        protected void OnValueCustomGridChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, string> args)
        {
            // Another row already holding the chosen field is found by reference, skipping the row
            // being edited so re-choosing its own field is not refused. Only the message is set:
            // the chosen value is kept, and HasDuplicateValueColumns stops the save.
            bool taken = customgriddatasource.Any(c => c.valueColumn == args.Value && c != editedRow);
            ErrResponseMessage = taken ? Localizer["RecordTypePageLayoutDuplicateValueColumnAssignmentErrMessage"] : "";
        }

        /// <summary>
        /// Row being edited, set on selection and cleared on deselection and before an add, so a
        /// new row is compared with all rows.
        /// </summary>
        private CustomGridData editedRow;

        protected void RowSelect(RowSelectEventArgs<CustomGridData> args) => editedRow = args.Data;

        protected void RowDeSelect(RowDeselectEventArgs<CustomGridData> args) => editedRow = null;

        protected void cellDeselected(CellDeselectEventArgs<CustomGridData> args) { }

        protected void batchdelete(BeforeBatchDeleteArgs<CustomGridData> args) => ErrResponseMessage = "";

        protected void EditCanceld(EditCanceledEventArgs<CustomGridData> args) => ErrResponseMessage = "";

        protected void BeforeSave(BeforeBatchSaveArgs<CustomGridData> args) { }

        protected void BeforeAdd(BeforeBatchAddArgs<CustomGridData> args) => editedRow = null;

        protected void CellEdit(CellEditArgs<CustomGridData> args) { }
    }
}

namespace __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement.RecordTypePage
{
    #pragma warning disable 1591
    internal static class TypeInference
    {
        /// <summary>
        /// Lets the grid's item type be inferred from DataSource (as FormTypeManager's twin does):
        /// DataSource, ID, reordering, paging, filtering, sorting, toolbar, content, reference.
        /// </summary>
        public static void CreateSfGrid_0<TValue>(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TValue> __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.Collections.Generic.List<global::System.Object> __arg6, int __seq7, global::Microsoft.AspNetCore.Components.RenderFragment __arg7, int __seq8, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<TValue>> __arg8)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<TValue>>(seq);
        __builder.AddAttribute(__seq0, "DataSource", __arg0);
        __builder.AddAttribute(__seq1, "ID", __arg1);
        __builder.AddAttribute(__seq2, "AllowReordering", __arg2);
        __builder.AddAttribute(__seq3, "AllowPaging", __arg3);
        __builder.AddAttribute(__seq4, "AllowFiltering", __arg4);
        __builder.AddAttribute(__seq5, "AllowSorting", __arg5);
        __builder.AddAttribute(__seq6, "ToolbarItems", __arg6);
        __builder.AddAttribute(__seq7, "ChildContent", __arg7);
        // The reference callback receives the rendered component cast to SfGrid<TValue>, which is
        // how a page field comes to hold the grid.
        __builder.AddComponentReferenceCapture(__seq8, (__value) => __arg8((global::Syncfusion.Blazor.Grids.SfGrid<TValue>)__value));
        __builder.CloseComponent();
        }
    }
    #pragma warning restore 1591
}
