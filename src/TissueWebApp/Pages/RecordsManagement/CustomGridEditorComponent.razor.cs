/*
 * Builds a Blazor panel in code with a localized title, an error line and a Syncfusion grid of
 * CustomGridData rows that users edit in batch mode. BuildRenderTree writes the outer markup and
 * gives the grid BuildGridContent as its child content. BuildGridContent wires the grid's events
 * to inherited handlers and sets up filtering, editing, selection and the columns from
 * BuildGridColumns. The second column edits through BuildValueColumnEditor, a dropdown that writes
 * the chosen value straight into the row. The grid and dropdown references are captured into
 * inherited members once they render, and the data, toolbar and error text also come from
 * inherited members.
 */
#nullable enable
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using System.Linq.Expressions;

using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    public class CustomGridEditorComponent : CustomGridEditorComponentBase
    {
        /// <summary>
        /// The localizer is declared nullable but dereferenced with the null-forgiving operator, so
        /// rendering depends on injection having filled it first.
        /// </summary>
        [Inject]
        private IStringLocalizer<StringResources>? StrRec { get; set; }
        [Inject]
        private NavigationManager? Navigation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diff can match frames between
            // renders, and each number should stay tied to its call site.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "color:black");
            builder.OpenElement(4, "b");
            // The indexer returns a LocalizedString, and Value is the resolved text for the key.
            builder.AddContent(5, StrRec!["RecordTypeCustomGridEditorTitle"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(6, "<br>");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "UI_Response");
            // AddContent writes the message as text, so any markup in it is encoded rather than
            // rendered.
            builder.AddContent(9, ErrResponseMessage);
            builder.CloseElement();

            builder.OpenComponent<SfGrid<CustomGridData>>(11);
            builder.AddComponentParameter(12, "DataSource", customgriddatasource);
            builder.AddComponentParameter(13, "AllowPaging", true);
            builder.AddComponentParameter(14, "AllowSorting", true);
            builder.AddComponentParameter(15, "AllowFiltering", true);
            builder.AddComponentParameter(16, "AllowSelection", true);
            builder.AddComponentParameter(17, "Toolbar", ToolbarItems);
            // The method group is cast to RenderFragment so the grid renders its configuration
            // components as child content.
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)BuildGridContent);
            // The capture runs after the grid renders, so CurstomGrid is unset until the first
            // render completes and is refreshed on later renders.
            builder.AddComponentReferenceCapture(70, grid => CurstomGrid = (SfGrid<CustomGridData>)grid);
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<CustomGridData>>(19);
            // Creating callbacks with this as receiver makes the component re-render after each
            // handler finishes.
            builder.AddComponentParameter(20, "CellDeselected", EventCallback.Factory.Create<CellDeselectEventArgs<CustomGridData>>(this, cellDeselected));
            builder.AddComponentParameter(21, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<CustomGridData>>(this, RowSelect));
            builder.AddComponentParameter(22, "OnBatchDelete", EventCallback.Factory.Create<BeforeBatchDeleteArgs<CustomGridData>>(this, batchdelete));
            builder.AddComponentParameter(23, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<CustomGridData>>(this, RowDeSelect));
            builder.AddComponentParameter(24, "EditCanceled", EventCallback.Factory.Create<EditCanceledEventArgs<CustomGridData>>(this, EditCanceld));
            builder.AddComponentParameter(25, "OnBatchSave", EventCallback.Factory.Create<BeforeBatchSaveArgs<CustomGridData>>(this, BeforeSave));
            builder.AddComponentParameter(26, "OnBatchAdd", EventCallback.Factory.Create<BeforeBatchAddArgs<CustomGridData>>(this, BeforeAdd));
            builder.AddComponentParameter(27, "OnCellEdit", EventCallback.Factory.Create<CellEditArgs<CustomGridData>>(this, CellEdit));
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(29);
            builder.AddComponentParameter(30, "Type", FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridEditSettings>(32);
            builder.AddComponentParameter(33, "AllowAdding", true);
            builder.AddComponentParameter(34, "AllowEditing", true);
            builder.AddComponentParameter(35, "AllowDeleting", true);
            // In batch mode, changes stay in the grid until saved, and OnBatchSave runs before
            // they are committed.
            builder.AddComponentParameter(36, "Mode", EditMode.Batch);
            // With the confirm dialog off, batch save and cancel go ahead without prompting.
            builder.AddComponentParameter(37, "ShowConfirmDialog", false);
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(39);
            builder.AddComponentParameter(40, "Type", SelectionType.Single);
            // A single cell is selectable at a time, which is why cell-deselect and row-select
            // events are both wired above.
            builder.AddComponentParameter(41, "Mode", SelectionMode.Cell);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(43);
            builder.AddComponentParameter(44, "ChildContent", (RenderFragment)BuildGridColumns);
            builder.CloseComponent();
        }

        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(45);
            builder.AddComponentParameter(46, "EditType", EditType.DefaultEdit);
            builder.AddComponentParameter(47, "Field", "headerText");
            builder.AddComponentParameter(48, "IsPrimaryKey", false);
            builder.AddComponentParameter(49, "HeaderText", StrRec!["RecordTypePageCustomColumnSettingsHeaderText"].Value);
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(51);
            builder.AddComponentParameter(52, "EditType", EditType.DropDownEdit);
            // The field name matches the valueColumn property that the edit template reads and
            // writes.
            builder.AddComponentParameter(53, "Field", "valueColumn");
            builder.AddComponentParameter(54, "IsPrimaryKey", false);
            builder.AddComponentParameter(55, "HeaderText", StrRec!["RecordTypePageCustomColumnSettingsHeaderTextforFieldFromRecordTable"].Value);
            builder.AddComponentParameter(56, "EditTemplate", (RenderFragment<object>)BuildValueColumnEditor);
            builder.CloseComponent();
        }

        private RenderFragment BuildValueColumnEditor(object context) => builder =>
        {
            // Context is the row being edited; if it is not a CustomGridData, data becomes null
            // and the next dereference throws.
            var data = context as CustomGridData;

            builder.OpenComponent<SfDropDownList<string, string>>(57);
            builder.AddComponentParameter(58, "DataSource", (IEnumerable<string>)EditTemplateDLLColumnItemsFromRecordTabel);
            builder.AddComponentParameter(59, "Value", data!.valueColumn);
            // The handler assigns straight into the row object, so the batch edit sees the new
            // value when the cell leaves edit mode.
            builder.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { data.valueColumn = value; }));
            // The expression points the dropdown at the same property it is bound to.
            builder.AddComponentParameter(61, "ValueExpression", (Expression<Func<string>>)(() => data.valueColumn));
            builder.AddComponentParameter(62, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(63);
                // Both Value and Text are mapped to the same member name, so the dropdown shows
                // and stores the same string.
                content.AddComponentParameter(64, "Value", "FieldName");
                content.AddComponentParameter(65, "Text", "FieldName");
                content.CloseComponent();

                content.OpenComponent<DropDownListEvents<string, string>>(67);
                // Besides updating the row, each selection also calls OnValueCustomGridChange.
                content.AddComponentParameter(68, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, string>>(this, OnValueCustomGridChange));
                content.CloseComponent();
            }));
            // A fresh dropdown renders each time a cell enters edit, so this reference always
            // points to the most recent editor.
            builder.AddComponentReferenceCapture(69, dropDown => CustomGridDDLRef = (SfDropDownList<string, string>)dropDown);
            builder.CloseComponent();
        };
    }
}
