/*
 * Renders the supply-transaction page as a Blazor render tree. Until the inherited supplydata is
 * set it shows only a loading notice. After that it shows three status lines, a Syncfusion grid of
 * SuppliesTransaction rows and two modal dialogs. The class declares no state or handlers of its
 * own apart from Navigation, which the render code does not read: it passes inherited fields such
 * as isAddMode, amount, reason, comment and the visibility flags into the markup, and it routes
 * every grid, toolbar, dropdown, numeric box and dialog event back to inherited handlers through
 * EventCallbacks created with this component as receiver. The add/edit dialog binds to component
 * fields rather than to the grid row. The component references captured here (grid, dropdowns,
 * numeric box, search box) exist only after a render that reached them.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// Adds only the rendering to SupplyTransactionsComponentBase. Every other member referenced in
    /// the markup (supplydata, StrRec, the handlers, the flags) is inherited, so renaming one in
    /// the base class means renaming it here too.
    /// </summary>
    public class SupplyTransactionsComponent : SupplyTransactionsComponentBase
    {
        /// <summary>
        /// Filled by the Blazor injector when the component is created, before its first render.
        /// </summary>
        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Called by the renderer on each render. The integer passed with each builder call is a
        /// sequence number that Blazor's diffing uses to match frames between renders. Each call
        /// site therefore keeps one fixed number, the numbers rise in source order, and alternative
        /// branches such as the add and edit editors or the two caption variants use separate
        /// ranges. Computing or reusing these numbers would make the renderer rebuild or mismatch
        /// subtrees instead of updating them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Removes the outline and box shadow that the grid theme draws on a focused cell, a
            // focused row or an active focused element, but only for grids inside an element
            // carrying the no-cell-focus class. It is emitted before the null check, so it is
            // present during loading too.
            builder.AddMarkupContent(0, "<style>\r\n\r\n    /* Remove the small black border/focus ring on clicked cells (mouse focus)\r\n           but keep keyboard focus visible using :focus-visible */\r\n    .no-cell-focus .e-grid .e-rowcell:focus {\r\n        outline: none !important;\r\n        box-shadow: none !important;\r\n    }\r\n\r\n    /* Some themes add a focused class */\r\n    .no-cell-focus .e-grid .e-rowcell.e-focused,\r\n    .no-cell-focus .e-grid .e-row.e-focused,\r\n    .no-cell-focus .e-grid .e-active.e-focused {\r\n        outline: none !important;\r\n        box-shadow: none !important;\r\n    }\r\n\r\n</style>\r\n<br>\r\n");
            // Defines a global function that switches the element with id AmountUsedField between
            // editable and read-only. With an initialAmount of 5 it removes the readonly
            // attribute; with 0 or any negative value it sets it. In both cases it then clicks the
            // element with id hidden-click-sink. Both id lookups expect the elements to exist,
            // which is the case only after data has loaded and, for the amount box, while the
            // add/edit dialog shows it.
            builder.AddMarkupContent(1, "<script defer>\r\n\r\n    window.setNumericTextBoxState = function (initialAmount) {\r\n        const el = document.getElementById('AmountUsedField');\r\n        const el2 = document.getElementById('hidden-click-sink');\r\n        if (initialAmount>0) {\r\n            el.removeAttribute(\"readonly\");\r\n            el.Value = \"gröser 0: \" + initialAmount;\r\n        }\r\n        else{\r\n            el.setAttribute(\"readonly\",true);\r\n            el.Value = \"= 0: \" + initialAmount;\r\n        }\r\n        el2.click();\r\n    };\r\n\r\n\r\n</script>");
            // While supplydata is null, only the loading notice renders and the method returns.
            // The grid, the dialogs, the hidden-click-sink div and every captured reference are
            // then absent. The grid's DataSource below dereferences supplydata, so this guard must
            // stay ahead of it.
            if (supplydata == null)
            {
                builder.AddMarkupContent(2, "<div class=\"row\"><div class=\"col-md-12\"><h3><p><em>Lade Inventardaten ...</em></p></h3></div></div>");
                return;
            }
            // Empty target that the global setNumericTextBoxState script clicks after changing the
            // amount box. No handler is attached to it in this markup.
            builder.AddMarkupContent(3, "<div id=\"hidden-click-sink\"></div>\r\n    ");
            builder.OpenElement(4, "div");
            // Three status lines are rendered on every render after loading, even when their text
            // is empty: UI_Response with the dark green class, UI_ErrorResponse with the red
            // class, and UI_Response2 in bold inside the info block.
            builder.AddAttribute(5, "class", "UI_Response_darkgreen_f");
            // AddContent writes the string as encoded text, so any HTML inside UI_Response or the
            // other messages appears literally instead of being interpreted.
            builder.AddContent(6, UI_Response);
            builder.CloseElement();
            builder.AddMarkupContent(7, "\r\n    ");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "UI_Response_red_f");
            builder.AddContent(10, UI_ErrorResponse);
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n    ");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "UI_Response_info");
            builder.AddMarkupContent(14, "<br>");
            builder.OpenElement(15, "b");
            builder.AddContent(16, UI_Response2);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(17, "\r\n    ");
            // Wrapper styled by gridStyle. It encloses the grid and both dialogs and is closed by
            // the final CloseElement of the method.
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "style", gridStyle);

            // The transactions grid. Paging, sorting, filtering, grouping and selection are
            // enabled; virtualization and Excel export are disabled. GridQuery is applied to the
            // data source, and rows are 25 pixels high.
            builder.OpenComponent<SfGrid<SuppliesTransaction>>(20);
            builder.AddComponentParameter(21, "RowHeight", 25d);
            // ToolbarItems is passed here, and a ToolbarTemplate is also supplied in the
            // GridTemplates block further down.
            builder.AddComponentParameter(22, "Toolbar", ToolbarItems);
            builder.AddComponentParameter(23, "AllowExcelExport", false);
            builder.AddComponentParameter(24, "Query", GridQuery);
            builder.AddComponentParameter(25, "EnableVirtualization", false);
            builder.AddComponentParameter(26, "AllowSorting", true);
            // The grid reads the list held in supplydata.suppliesTransactionsgrid. Replacing
            // supplydata, or the list inside it, and re-rendering is what hands the grid new rows.
            builder.AddComponentParameter(27, "DataSource", supplydata.suppliesTransactionsgrid);
            builder.AddComponentParameter(28, "AllowFiltering", true);
            builder.AddComponentParameter(29, "AllowGrouping", true);
            builder.AddComponentParameter(30, "AllowPaging", true);
            builder.AddComponentParameter(31, "AllowSelection", true);
            builder.AddAttribute(32, "AllowExcelFilter", "true");
            // Child content of the grid, in this order: event bindings, sort, group, selection,
            // filter, page and edit settings, columns, and the toolbar template.
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                // Because each EventCallback is created with this component as receiver, Blazor
                // re-renders the component after each handler finishes. Flags a handler changes,
                // such as isAddMode, DeleteTXButtonDisabled or the dialog visibility fields,
                // therefore show up without an explicit StateHasChanged.
                gridBuilder.OpenComponent<GridEvents<SuppliesTransaction>>(34);
                // observeSorting receives each sort request. With AllowUnsort off, that request is
                // always a switch between ascending and descending or a new sort column.
                gridBuilder.AddComponentParameter(35, "Sorting", EventCallback.Factory.Create<SortingEventArgs>(this, observeSorting));
                gridBuilder.AddComponentParameter(36, "Filtered", EventCallback.Factory.Create<FilteredEventArgs>(this, OnFilterApplied));
                // Toolbar clicks reach ToolbarClickHandler both from here and from the Clicked
                // event of the custom toolbar further down, so the handler is wired to both
                // sources.
                gridBuilder.AddComponentParameter(37, "OnToolbarClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                gridBuilder.AddComponentParameter(38, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, ActionFailureHandler));
                // Bound to record clicks, so OnTransactionSelectionChanged runs on each click on a
                // row, including repeated clicks on the same row.
                gridBuilder.AddComponentParameter(39, "OnRecordClick", EventCallback.Factory.Create<RecordClickEventArgs<SuppliesTransaction>>(this, OnTransactionSelectionChanged));
                // The begin and complete handlers receive the grid's request type and row data for
                // each add, edit, save or delete. The edit template does not bind to that row, so
                // copying values between the row and amount, reason, comment and
                // selectedInventroyId has to happen in handler code such as these.
                gridBuilder.AddComponentParameter(40, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<SuppliesTransaction>>(this, TransactionActionBeginHandlerAsync));
                gridBuilder.AddComponentParameter(41, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<SuppliesTransaction>>(this, TransactionActionCompleteHandlerAsync));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(42, "\r\n            ");

                // Initial sort is by product type display text, then by product display text, both
                // in SoertDirection. AllowUnsort false means a header click only toggles the
                // direction and never removes a column's sort.
                gridBuilder.OpenComponent<GridSortSettings>(43);
                gridBuilder.AddComponentParameter(44, "AllowUnsort", false);
                gridBuilder.AddAttribute(45, "ChildContent", (RenderFragment)(sortBuilder =>
                {
                    sortBuilder.OpenComponent<GridSortColumns>(46);
                    sortBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridSortColumn>(48);
                        // These field names must match the Field strings of the product type and
                        // Artikel columns below.
                        columnsBuilder.AddComponentParameter(49, "Field", "FilterCatalogToProductTypeReferenceDisplayText");
                        columnsBuilder.AddComponentParameter(50, "Direction", SoertDirection);
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(51, "\r\n                    ");
                        columnsBuilder.OpenComponent<GridSortColumn>(52);
                        columnsBuilder.AddComponentParameter(53, "Field", "InventoryProductReferenceDisplayText");
                        columnsBuilder.AddComponentParameter(54, "Direction", SoertDirection);
                        columnsBuilder.CloseComponent();
                    }));
                    sortBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(55, "\r\n            ");

                // Grouping starts from InitialGroups, with lazy loading off. PersistGroupState
                // keeps groups expanded or collapsed across grid refreshes. The drag-to-group drop
                // area is hidden.
                gridBuilder.OpenComponent<GridGroupSettings>(56);
                gridBuilder.AddComponentParameter(57, "EnableLazyLoading", false);
                gridBuilder.AddComponentParameter(58, "PersistGroupState", true);
                gridBuilder.AddComponentParameter(59, "ShowDropArea", false);
                gridBuilder.AddComponentParameter(60, "Columns", InitialGroups);
                // Group captions. The context is cast with as and used without a null check, so
                // this relies on the grid passing a CaptionTemplateContext.
                gridBuilder.AddAttribute(61, "CaptionTemplate", (RenderFragment<object>)(ctx => captionBuilder =>
                {
                    var caption = ctx as CaptionTemplateContext;
                    string headerText = caption.HeaderText;
                    // This literal equals the HeaderText of the product type column below. A group
                    // on that column with key Verband renders as "Produkttyp: Verband". A group on
                    // any other column shows only its key. Renaming the column header without
                    // changing this literal drops the prefix.
                    if (headerText == "Produkttyp")
                    {
                        captionBuilder.OpenElement(62, "div");
                        captionBuilder.OpenElement(63, "b");
                        captionBuilder.AddContent(64, "Produkttyp: ");
                        captionBuilder.AddContent(65, caption.Key);
                        captionBuilder.CloseElement();
                        captionBuilder.CloseElement();
                        return;
                    }
                    captionBuilder.OpenElement(66, "div");
                    captionBuilder.OpenElement(67, "b");
                    captionBuilder.AddContent(68, caption.Key);
                    captionBuilder.CloseElement();
                    captionBuilder.CloseElement();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(69, "\r\n            ");

                // Selection is single, one cell at a time, which fits the style block that hides
                // the cell focus ring.
                gridBuilder.OpenComponent<GridSelectionSettings>(70);
                gridBuilder.AddComponentParameter(71, "Type", SelectionType.Single);
                gridBuilder.AddComponentParameter(72, "Mode", SelectionMode.Cell);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(73, "\r\n            ");
                gridBuilder.OpenComponent<GridSelectionSettings>(74);
                gridBuilder.AddComponentParameter(75, "Mode", SelectionMode.Cell);
                gridBuilder.AddComponentParameter(76, "CheckboxOnly", false);
                gridBuilder.AddComponentParameter(77, "PersistSelection", false);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(78, "\r\n            ");

                // Excel-style filter menus list each column's distinct values. The
                // FilterItemTemplate entries on the columns below decide how those values are
                // shown in the list.
                gridBuilder.OpenComponent<GridFilterSettings>(79);
                gridBuilder.AddComponentParameter(80, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(81, "\r\n            ");

                gridBuilder.OpenComponent<GridPageSettings>(82);
                // Twenty rows per page; 45 rows give pages of 20, 20 and 5.
                gridBuilder.AddComponentParameter(83, "PageSize", 20);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(84, "\r\n            ");

                // Add, edit and delete run in a modal dialog configured by DialogParams, and grid
                // deletes ask for confirmation first. The dialog's header and body both depend on
                // isAddMode, so that flag has to match the action by the time the dialog renders.
                gridBuilder.OpenComponent<GridEditSettings>(85);
                gridBuilder.AddComponentParameter(86, "Dialog", DialogParams);
                gridBuilder.AddComponentParameter(87, "AllowAdding", true);
                gridBuilder.AddComponentParameter(88, "AllowEditing", true);
                gridBuilder.AddComponentParameter(89, "AllowDeleting", true);
                gridBuilder.AddComponentParameter(90, "Mode", EditMode.Dialog);
                gridBuilder.AddComponentParameter(91, "ShowDeleteConfirmDialog", true);
                // The header picks its title from the StrRec lookup: GridAddDialogCaption while
                // isAddMode is true, GridEditDialogCaption otherwise. The row context is not used,
                // and the cast expects the lookup to return a string.
                gridBuilder.AddAttribute(92, "HeaderTemplate", (RenderFragment<object>)(context => headerBuilder =>
                {
                    string caption = "";
                    if (!isAddMode)
                    {
                        caption = (string)StrRec["GridEditDialogCaption"];
                    }
                    else
                    {
                        caption = (string)StrRec["GridAddDialogCaption"];
                    }
                    headerBuilder.OpenElement(93, "span");
                    headerBuilder.AddContent(94, caption);
                    headerBuilder.CloseElement();
                }));
                // Editor body. The row passed as context is not read. Each editor binds two ways
                // to a component field through the Value, ValueChanged and ValueExpression trio
                // that @bind-Value expands to. Input updates selectedInventroyId, reason, amount
                // or comment at once, and a re-render pushes the field values back into the
                // editors.
                gridBuilder.AddAttribute(95, "Template", (RenderFragment<object>)(context => editBuilder =>
                {
                    // Add mode enables the product picker according to ProductDDLEnabled and
                    // reacts to a chosen product. The amount box here is strict and bounded only
                    // below.
                    if (isAddMode)
                    {
                        editBuilder.OpenElement(96, "div");
                        editBuilder.AddAttribute(97, "class", "cmls-1");
                        // Product picker over inventoryItemDropdownItems, keyed by the InventoryId
                        // property and labelled with DDLText. The list is cast to IEnumerable to
                        // match the component's DataSource parameter type.
                        editBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, InventoryItemDropdownItem>>(98);
                        editBuilder.AddComponentParameter(99, "Enabled", ProductDDLEnabled);
                        editBuilder.AddComponentParameter(100, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderProduct"]);
                        editBuilder.AddComponentParameter(101, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(102, "DataSource", (System.Collections.Generic.IEnumerable<InventoryItemDropdownItem>)inventoryItemDropdownItems);
                        editBuilder.AddComponentParameter(103, "Value", selectedInventroyId);
                        // Writes the chosen id into selectedInventroyId. Separately, the
                        // ValueChange event set up below hands the new item to
                        // OnValueInventoryChange.
                        editBuilder.AddComponentParameter(104, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { selectedInventroyId = value; }));
                        // ValueExpression tells the component which field it edits, so form
                        // validation can attach messages to selectedInventroyId.
                        editBuilder.AddComponentParameter(105, "ValueExpression", (Expression<Func<int>>)(() => selectedInventroyId));
                        editBuilder.AddAttribute(106, "ChildContent", (RenderFragment)(ddlBuilder =>
                        {
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(107);
                            ddlBuilder.AddComponentParameter(108, "Value", "InventoryId");
                            ddlBuilder.AddComponentParameter(109, "Text", "DDLText");
                            ddlBuilder.CloseComponent();
                            ddlBuilder.AddMarkupContent(110, "\r\n                                ");
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int, InventoryItemDropdownItem>>(111);
                            ddlBuilder.AddComponentParameter(112, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, InventoryItemDropdownItem>>(this, OnValueInventoryChange));
                            ddlBuilder.CloseComponent();
                        }));
                        // The add and edit branches both capture into ddlTransact, so the field
                        // refers to the picker of whichever branch rendered last. It is unset
                        // until the dialog has rendered once.
                        editBuilder.AddComponentReferenceCapture(113, value => { ddlTransact = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, InventoryItemDropdownItem>)value; });
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();
                        editBuilder.AddMarkupContent(114, "\r\n                        ");

                        editBuilder.OpenElement(115, "div");
                        editBuilder.AddAttribute(116, "class", "cmls-1");
                        // Reason picker over ddlReasons, mapped through the Value and Text
                        // properties of ReasonDropdownItem. A choice updates reason and also runs
                        // OnValueReasonChange. The same applies in edit mode.
                        editBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, ReasonDropdownItem>>(117);
                        editBuilder.AddComponentParameter(118, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderReason"]);
                        editBuilder.AddComponentParameter(119, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(120, "DataSource", (System.Collections.Generic.IEnumerable<ReasonDropdownItem>)ddlReasons);
                        editBuilder.AddComponentParameter(121, "Value", reason);
                        editBuilder.AddComponentParameter(122, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { reason = value; }));
                        editBuilder.AddComponentParameter(123, "ValueExpression", (Expression<Func<int>>)(() => reason));
                        editBuilder.AddAttribute(124, "ChildContent", (RenderFragment)(ddlBuilder =>
                        {
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(125);
                            ddlBuilder.AddComponentParameter(126, "Value", "Value");
                            ddlBuilder.AddComponentParameter(127, "Text", "Text");
                            ddlBuilder.CloseComponent();
                            ddlBuilder.AddMarkupContent(128, "\r\n                                ");
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int, ReasonDropdownItem>>(129);
                            ddlBuilder.AddComponentParameter(130, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, ReasonDropdownItem>>(this, OnValueReasonChange));
                            ddlBuilder.CloseComponent();
                        }));
                        // Like ddlTransact, ddlReason is shared by both branches and follows the
                        // latest render.
                        editBuilder.AddComponentReferenceCapture(131, value => { ddlReason = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, ReasonDropdownItem>)value; });
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();

                        editBuilder.OpenElement(132, "div");
                        editBuilder.AddAttribute(133, "class", "cmls-1");
                        // Amount box for a new transaction. StrictMode with Min 0 keeps the value
                        // at zero or above. No Max is set here, unlike the edit branch.
                        editBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<int>>(134);
                        editBuilder.AddComponentParameter(135, "StrictMode", true);
                        // The DOM id AmountUsedField is what the global script looks up. Only one
                        // branch renders at a time, so the id stays unique within the dialog.
                        editBuilder.AddComponentParameter(136, "ID", "AmountUsedField");
                        editBuilder.AddComponentParameter(137, "Min", 0);
                        editBuilder.AddComponentParameter(138, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderAmount"]);
                        // Enabled follows enableAmountTBForProductsThatAreStillInStock. The amount
                        // can therefore be locked from code, independently of the readonly
                        // attribute the script toggles.
                        editBuilder.AddComponentParameter(139, "Enabled", enableAmountTBForProductsThatAreStillInStock);
                        editBuilder.AddComponentParameter(140, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(141, "Value", amount);
                        // Each change first lands in amount through this binding. The ValueChange
                        // event below additionally runs caculateStock with the new value.
                        editBuilder.AddComponentParameter(142, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { amount = value; }));
                        editBuilder.AddComponentParameter(143, "ValueExpression", (Expression<Func<int>>)(() => amount));
                        editBuilder.AddAttribute(144, "ChildContent", (RenderFragment)(numericBuilder =>
                        {
                            numericBuilder.OpenComponent<Syncfusion.Blazor.Inputs.NumericTextBoxEvents<int>>(145);
                            numericBuilder.AddComponentParameter(146, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangeEventArgs<int>>(this, caculateStock));
                            numericBuilder.CloseComponent();
                        }));
                        // numericRef is shared with the edit branch and points at the amount box
                        // currently in the dialog.
                        editBuilder.AddComponentReferenceCapture(147, value => { numericRef = (Syncfusion.Blazor.Inputs.SfNumericTextBox<int>)value; });
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();

                        editBuilder.OpenElement(148, "div");
                        editBuilder.AddAttribute(149, "class", "cmls-1");
                        // Multi-line free text bound to comment. It has no change event, so its
                        // value matters only where inherited code reads comment.
                        editBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(150);
                        editBuilder.AddComponentParameter(151, "Multiline", true);
                        editBuilder.AddComponentParameter(152, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderComment"]);
                        editBuilder.AddComponentParameter(153, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(154, "Value", comment);
                        editBuilder.AddComponentParameter(155, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { comment = value; }));
                        editBuilder.AddComponentParameter(156, "ValueExpression", (Expression<Func<string>>)(() => comment));
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();
                    }
                    else
                    {
                        // Edit mode disables the product picker and gives it no change event, so
                        // an existing transaction cannot be moved to another product here.
                        // selectedInventroyId still decides which item the picker shows.
                        editBuilder.OpenElement(157, "div");
                        editBuilder.AddAttribute(158, "class", "cmls-1");
                        editBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, InventoryItemDropdownItem>>(159);
                        editBuilder.AddComponentParameter(160, "Enabled", false);
                        editBuilder.AddComponentParameter(161, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderProduct"]);
                        editBuilder.AddComponentParameter(162, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(163, "DataSource", (System.Collections.Generic.IEnumerable<InventoryItemDropdownItem>)inventoryItemDropdownItems);
                        editBuilder.AddComponentParameter(164, "Value", selectedInventroyId);
                        editBuilder.AddComponentParameter(165, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { selectedInventroyId = value; }));
                        editBuilder.AddComponentParameter(166, "ValueExpression", (Expression<Func<int>>)(() => selectedInventroyId));
                        editBuilder.AddAttribute(167, "ChildContent", (RenderFragment)(ddlBuilder =>
                        {
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(168);
                            ddlBuilder.AddComponentParameter(169, "Value", "InventoryId");
                            ddlBuilder.AddComponentParameter(170, "Text", "DDLText");
                            ddlBuilder.CloseComponent();
                        }));
                        // Captured into the same ddlTransact field as the add-mode picker.
                        editBuilder.AddComponentReferenceCapture(171, value => { ddlTransact = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, InventoryItemDropdownItem>)value; });
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();
                        editBuilder.AddMarkupContent(172, "\r\n                        ");

                        editBuilder.OpenElement(173, "div");
                        editBuilder.AddAttribute(174, "class", "cmls-1");
                        // Identical to the add-mode reason picker, including the
                        // OnValueReasonChange handler, so reason can be changed for existing
                        // transactions.
                        editBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, ReasonDropdownItem>>(175);
                        editBuilder.AddComponentParameter(176, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderReason"]);
                        editBuilder.AddComponentParameter(177, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(178, "DataSource", (System.Collections.Generic.IEnumerable<ReasonDropdownItem>)ddlReasons);
                        editBuilder.AddComponentParameter(179, "Value", reason);
                        editBuilder.AddComponentParameter(180, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { reason = value; }));
                        editBuilder.AddComponentParameter(181, "ValueExpression", (Expression<Func<int>>)(() => reason));
                        editBuilder.AddAttribute(182, "ChildContent", (RenderFragment)(ddlBuilder =>
                        {
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(183);
                            ddlBuilder.AddComponentParameter(184, "Value", "Value");
                            ddlBuilder.AddComponentParameter(185, "Text", "Text");
                            ddlBuilder.CloseComponent();
                            ddlBuilder.AddMarkupContent(186, "\r\n                                ");
                            ddlBuilder.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int, ReasonDropdownItem>>(187);
                            ddlBuilder.AddComponentParameter(188, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, ReasonDropdownItem>>(this, OnValueReasonChange));
                            ddlBuilder.CloseComponent();
                        }));
                        editBuilder.AddComponentReferenceCapture(189, value => { ddlReason = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, ReasonDropdownItem>)value; });
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();

                        editBuilder.OpenElement(190, "div");
                        editBuilder.AddAttribute(191, "class", "cmls-1");
                        // Amount box for an existing transaction. Min 0 and Max maxAmount bound
                        // it, and Max is passed only in this branch. The id, the enabling flag and
                        // the caculateStock handler are the same as in add mode.
                        editBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfNumericTextBox<int>>(192);
                        editBuilder.AddComponentParameter(193, "ID", "AmountUsedField");
                        editBuilder.AddComponentParameter(194, "Min", 0);
                        editBuilder.AddComponentParameter(195, "Max", maxAmount);
                        editBuilder.AddComponentParameter(196, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderAmount"]);
                        editBuilder.AddComponentParameter(197, "Enabled", enableAmountTBForProductsThatAreStillInStock);
                        editBuilder.AddComponentParameter(198, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(199, "Value", amount);
                        editBuilder.AddComponentParameter(200, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { amount = value; }));
                        editBuilder.AddComponentParameter(201, "ValueExpression", (Expression<Func<int>>)(() => amount));
                        editBuilder.AddAttribute(202, "ChildContent", (RenderFragment)(numericBuilder =>
                        {
                            numericBuilder.OpenComponent<Syncfusion.Blazor.Inputs.NumericTextBoxEvents<int>>(203);
                            numericBuilder.AddComponentParameter(204, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangeEventArgs<int>>(this, caculateStock));
                            numericBuilder.CloseComponent();
                        }));
                        // Shares numericRef with the add-mode box.
                        editBuilder.AddComponentReferenceCapture(205, value => { numericRef = (Syncfusion.Blazor.Inputs.SfNumericTextBox<int>)value; });
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();

                        editBuilder.OpenElement(206, "div");
                        editBuilder.AddAttribute(207, "class", "cmls-1");
                        // Same comment editor as in add mode, bound to the same field.
                        editBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(208);
                        editBuilder.AddComponentParameter(209, "Multiline", true);
                        editBuilder.AddComponentParameter(210, "Placeholder", (string)StrRec["SuppliesPageTXPlaceholderComment"]);
                        editBuilder.AddComponentParameter(211, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                        editBuilder.AddComponentParameter(212, "Value", comment);
                        editBuilder.AddComponentParameter(213, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { comment = value; }));
                        editBuilder.AddComponentParameter(214, "ValueExpression", (Expression<Func<string>>)(() => comment));
                        editBuilder.CloseComponent();
                        editBuilder.CloseElement();
                    }
                    // In both modes, err_label is shown in red bold below the editors. An empty or
                    // null err_label leaves an empty div.
                    editBuilder.OpenElement(215, "div");
                    editBuilder.AddAttribute(216, "class", "form-row");
                    editBuilder.OpenElement(217, "div");
                    editBuilder.AddAttribute(218, "style", "color:red;font-weight:bold;");
                    editBuilder.AddContent(219, err_label);
                    editBuilder.CloseElement();
                    editBuilder.CloseElement();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(220, "\r\n            ");

                gridBuilder.OpenComponent<GridColumns>(221);
                gridBuilder.AddAttribute(222, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    // Hidden key column. The grid finds rows for edit and delete by TransactionId.
                    // IsIdentity marks the value as generated, so the grid does not ask for it
                    // when adding.
                    columnBuilder.OpenComponent<GridColumn>(223);
                    columnBuilder.AddComponentParameter(224, "Field", "TransactionId");
                    columnBuilder.AddComponentParameter(225, "IsPrimaryKey", true);
                    columnBuilder.AddComponentParameter(226, "IsIdentity", true);
                    columnBuilder.AddComponentParameter(227, "AllowFiltering", true);
                    columnBuilder.AddComponentParameter(228, "Visible", false);
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(229, "\r\n               \r\n                ");

                    // Product type column. Its header text is the literal the group caption
                    // compares against, and its field is the first sort field.
                    columnBuilder.OpenComponent<GridColumn>(230);
                    columnBuilder.AddComponentParameter(231, "Width", "10%");
                    columnBuilder.AddComponentParameter(232, "Field", "FilterCatalogToProductTypeReferenceDisplayText");
                    columnBuilder.AddComponentParameter(233, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(234, "HeaderText", "Produkttyp");
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(235, "\r\n\r\n                ");

                    // Sorting, grouping and filtering use the stored
                    // InventoryProductReferenceDisplayText. Each cell, however, shows
                    // GetInventoryDisplayText for the row's InventoryId, so the visible text comes
                    // from that lookup and can differ from the value that orders the rows.
                    columnBuilder.OpenComponent<GridColumn>(236);
                    columnBuilder.AddComponentParameter(237, "Width", "22%");
                    columnBuilder.AddComponentParameter(238, "Field", "InventoryProductReferenceDisplayText");
                    columnBuilder.AddComponentParameter(239, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(240, "HeaderText", "Artikel");
                    columnBuilder.AddAttribute(241, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        // Like the other cell templates, this casts the context with as and uses
                        // it directly, relying on the grid passing a SuppliesTransaction.
                        var transaction = context as SuppliesTransaction;
                        cellBuilder.OpenElement(242, "div");
                        cellBuilder.AddContent(243, GetInventoryDisplayText(transaction.InventoryId));
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.AddAttribute(244, "FilterItemTemplate", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        // Each distinct field value in the filter list is passed unchanged to the
                        // same lookup the cells use.
                        var filterItem = context as FilterItemTemplateContext;
                        cellBuilder.OpenElement(245, "div");
                        cellBuilder.AddContent(246, GetInventoryDisplayText(filterItem.Value));
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(247, "\r\n                ");

                    columnBuilder.OpenComponent<GridColumn>(248);
                    columnBuilder.AddComponentParameter(249, "Width", "15%");
                    columnBuilder.AddComponentParameter(250, "Field", "InventoryProductReferenceLotNr");
                    columnBuilder.AddComponentParameter(251, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(252, "HeaderText", "Lot/Serien Nr.");
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(253, "\r\n                \r\n                ");

                    // Quantity is shown as stored, under a localized header.
                    columnBuilder.OpenComponent<GridColumn>(254);
                    columnBuilder.AddComponentParameter(255, "Width", "4%");
                    columnBuilder.AddComponentParameter(256, "Field", "Quantity");
                    columnBuilder.AddComponentParameter(257, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(258, "HeaderText", (string)StrRec["SuppliesPageTXAmount"]);
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(259, "\r\n                ");

                    columnBuilder.OpenComponent<GridColumn>(260);
                    columnBuilder.AddComponentParameter(261, "Width", "9%");
                    columnBuilder.AddComponentParameter(262, "Field", "Reason");
                    columnBuilder.AddComponentParameter(263, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(264, "HeaderText", (string)StrRec["SuppliesPagTXreason"]);
                    // The cell turns the stored Reason number into its text with GetReason.
                    columnBuilder.AddAttribute(265, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var transaction = context as SuppliesTransaction;
                        cellBuilder.OpenElement(266, "div");
                        cellBuilder.AddContent(267, GetReason(transaction.Reason));
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.AddAttribute(268, "FilterItemTemplate", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var filterItem = context as FilterItemTemplateContext;
                        cellBuilder.OpenElement(269, "div");
                        // Filter values arrive as objects and go through Convert.ToInt32 before
                        // GetReason. A value of 3 or the string "3" becomes 3, null becomes 0, and
                        // a non-numeric string throws FormatException.
                        cellBuilder.AddContent(270, GetReason(Convert.ToInt32(filterItem.Value)));
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(271, "\r\n\r\n\r\n                ");

                    // The column's field, inventoryReferenceFormGuid, drives sorting and
                    // filtering, while the cell reads ReferenceForm instead.
                    columnBuilder.OpenComponent<GridColumn>(272);
                    columnBuilder.AddComponentParameter(273, "Width", "10%");
                    columnBuilder.AddComponentParameter(274, "Field", "inventoryReferenceFormGuid");
                    columnBuilder.AddComponentParameter(275, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(276, "HeaderText", (string)StrRec["SuppliesPageTXrefForm"]);
                    columnBuilder.AddAttribute(277, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var transaction = context as SuppliesTransaction;
                        // With a value, the cell shows GetReferenceFormDisplayText of its string
                        // form, passing false as the second argument. Without one it shows
                        // notAvalaibleText.
                        if (transaction.ReferenceForm.HasValue)
                        {
                            cellBuilder.OpenElement(278, "div");
                            cellBuilder.AddContent(279, GetReferenceFormDisplayText(transaction.ReferenceForm.ToString(), false));
                            cellBuilder.CloseElement();
                            return;
                        }
                        cellBuilder.OpenElement(280, "div");
                        cellBuilder.AddContent(281, notAvalaibleText);
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.AddAttribute(282, "FilterItemTemplate", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var filterItem = context as FilterItemTemplateContext;
                        // The filter list shows each value's raw string rather than the lookup
                        // text, so filter entries and cells can read differently. A null value
                        // shows notAvalaibleText.
                        if (filterItem.Value != null)
                        {
                            cellBuilder.OpenElement(283, "div");
                            cellBuilder.AddContent(284, filterItem.Value.ToString());
                            cellBuilder.CloseElement();
                            return;
                        }
                        cellBuilder.OpenElement(285, "div");
                        cellBuilder.AddContent(286, notAvalaibleText);
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(287, "\r\n\r\n                ");

                    // Same pattern for ReferenceField, except that both the cell and the filter
                    // list go through GetReferenceFieldDisplayText. Null in either place shows
                    // notAvalaibleText.
                    columnBuilder.OpenComponent<GridColumn>(288);
                    columnBuilder.AddComponentParameter(289, "Width", "10%");
                    columnBuilder.AddComponentParameter(290, "Field", "ReferenceField");
                    columnBuilder.AddComponentParameter(291, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(292, "HeaderText", (string)StrRec["SuppliesPageTXrefField"]);
                    columnBuilder.AddAttribute(293, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var transaction = context as SuppliesTransaction;
                        if (transaction.ReferenceField != null)
                        {
                            cellBuilder.OpenElement(294, "div");
                            cellBuilder.AddContent(295, GetReferenceFieldDisplayText(transaction.ReferenceField.ToString()));
                            cellBuilder.CloseElement();
                            return;
                        }
                        cellBuilder.OpenElement(296, "div");
                        cellBuilder.AddContent(297, notAvalaibleText);
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.AddAttribute(298, "FilterItemTemplate", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var filterItem = context as FilterItemTemplateContext;
                        if (filterItem.Value != null)
                        {
                            cellBuilder.OpenElement(299, "div");
                            cellBuilder.AddContent(300, GetReferenceFieldDisplayText(filterItem.Value.ToString()));
                            cellBuilder.CloseElement();
                            return;
                        }
                        cellBuilder.OpenElement(301, "div");
                        cellBuilder.AddContent(302, notAvalaibleText);
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(303, "\r\n                ");

                    columnBuilder.OpenComponent<GridColumn>(304);
                    columnBuilder.AddComponentParameter(305, "Width", "10%");
                    columnBuilder.AddComponentParameter(306, "Field", "Timestamp");
                    // Shown as day.month.year with 24-hour hours and minutes, zero-padded. Seconds
                    // are dropped from the display but remain in the value used for sorting and
                    // filtering.
                    columnBuilder.AddComponentParameter(307, "Format", "dd.MM.yyyy HH:mm");
                    columnBuilder.AddComponentParameter(308, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(309, "HeaderText", (string)StrRec["SuppliesPageTXtimestamp"]);
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(310, "\r\n                ");

                    columnBuilder.OpenComponent<GridColumn>(311);
                    columnBuilder.AddComponentParameter(312, "Width", "12%");
                    columnBuilder.AddComponentParameter(313, "Field", "CreatedBy");
                    columnBuilder.AddComponentParameter(314, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(315, "HeaderText", (string)StrRec["SuppliesPageTXCreatdby"]);
                    // The stored CreatedBy value is turned into a logon name by GetLogonName for
                    // display. Sorting and filtering still use the stored value.
                    columnBuilder.AddAttribute(316, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var transaction = context as SuppliesTransaction;
                        cellBuilder.OpenElement(317, "div");
                        cellBuilder.AddContent(318, GetLogonName(transaction.CreatedBy));
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(319, "\r\n                ");

                    columnBuilder.OpenComponent<GridColumn>(320);
                    columnBuilder.AddComponentParameter(321, "Width", "12%");
                    columnBuilder.AddComponentParameter(322, "Field", "EditedBy");
                    columnBuilder.AddComponentParameter(323, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(324, "HeaderText", (string)StrRec["SuppliesPageTXEditedby"]);
                    // EditedBy is shown the same way through GetLogonName.
                    columnBuilder.AddAttribute(325, "Template", (RenderFragment<object>)(context => cellBuilder =>
                    {
                        var transaction = context as SuppliesTransaction;
                        cellBuilder.OpenElement(326, "div");
                        cellBuilder.AddContent(327, GetLogonName(transaction.EditedBy));
                        cellBuilder.CloseElement();
                    }));
                    columnBuilder.CloseComponent();
                    columnBuilder.AddMarkupContent(328, "\r\n                ");

                    columnBuilder.OpenComponent<GridColumn>(329);
                    // Comment takes the widest share and shows the stored text as is.
                    columnBuilder.AddComponentParameter(330, "Width", "24%");
                    columnBuilder.AddComponentParameter(331, "Field", "Comment");
                    columnBuilder.AddComponentParameter(332, "TextAlign", TextAlign.Right);
                    columnBuilder.AddComponentParameter(333, "HeaderText", (string)StrRec["SuppliesPageTXcomment"]);
                    columnBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(334, "\r\n            ");

                // Custom toolbar for the grid. Its Clicked event goes to the same
                // ToolbarClickHandler as the grid's OnToolbarClick. The ClickEventArgs carry the
                // clicked item, whose Id (Loeschen or RemoveAllExcelStyleFilters) distinguishes
                // the two buttons.
                gridBuilder.OpenComponent<GridTemplates>(335);
                gridBuilder.AddAttribute(336, "ToolbarTemplate", (RenderFragment<object>)(context => toolbarBuilder =>
                {
                    toolbarBuilder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(337);
                    toolbarBuilder.AddAttribute(338, "ChildContent", (RenderFragment)(toolbarContent =>
                    {
                        toolbarContent.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarEvents>(339);
                        toolbarContent.AddComponentParameter(340, "Clicked", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                        toolbarContent.CloseComponent();
                        toolbarContent.AddMarkupContent(341, "\r\n                        ");
                        toolbarContent.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(342);
                        toolbarContent.AddAttribute(343, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(344);
                            itemsBuilder.AddComponentParameter(345, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                            itemsBuilder.AddComponentParameter(346, "Text", "Löschen");
                            itemsBuilder.AddComponentParameter(347, "Id", "Loeschen");
                            // The markup only reflects DeleteTXButtonDisabled. The tooltip's limit
                            // to transactions created today is not checked here, so that rule
                            // rests on whatever sets the flag or handles the click.
                            itemsBuilder.AddComponentParameter(348, "Disabled", DeleteTXButtonDisabled);
                            itemsBuilder.AddComponentParameter(349, "TooltipText", "Transaktion löschen (nur für Transaktionen  mitheutigem Erstelldatum!)");
                            itemsBuilder.AddComponentParameter(350, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                            itemsBuilder.CloseComponent();
                            itemsBuilder.AddMarkupContent(351, "\r\n                            ");

                            itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(352);
                            itemsBuilder.AddComponentParameter(353, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                            // Clears all column filters through the shared toolbar handler, keyed
                            // by this Id.
                            itemsBuilder.AddComponentParameter(354, "Text", "Alle Filter entfernen");
                            itemsBuilder.AddComponentParameter(355, "Id", "RemoveAllExcelStyleFilters");
                            itemsBuilder.AddComponentParameter(356, "TooltipText", "Alle Spaltenfilter entfernen");
                            itemsBuilder.AddComponentParameter(357, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                            itemsBuilder.CloseComponent();
                            itemsBuilder.AddMarkupContent(358, "\r\n                            ");

                            // Input item whose template holds the search box and its button in
                            // place of a plain toolbar button.
                            itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(359);
                            itemsBuilder.AddComponentParameter(360, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                            itemsBuilder.AddComponentParameter(361, "Id", "SearchButton");
                            itemsBuilder.AddComponentParameter(362, "PrefixIcon", "e-icons export-excel");
                            itemsBuilder.AddComponentParameter(363, "Text", "Suche");
                            itemsBuilder.AddComponentParameter(364, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                            itemsBuilder.AddAttribute(365, "Template", (RenderFragment)(searchBuilder =>
                            {
                                searchBuilder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(366);
                                searchBuilder.AddComponentParameter(367, "ID", "SearchBox");
                                searchBuilder.AddComponentParameter(368, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                                // Besides the two-way binding to RecordSearchTerm, the box raises
                                // OnValueChanged through its ValueChange event. A search can
                                // therefore start from the box as well as from the button.
                                searchBuilder.AddComponentParameter(369, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, OnValueChanged));
                                searchBuilder.AddComponentParameter(370, "Placeholder", "Suche");
                                searchBuilder.AddComponentParameter(371, "Width", "300");
                                searchBuilder.AddComponentParameter(372, "ShowClearButton", true);
                                searchBuilder.AddComponentParameter(373, "Value", RecordSearchTerm);
                                searchBuilder.AddComponentParameter(374, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { RecordSearchTerm = value; }));
                                searchBuilder.AddComponentParameter(375, "ValueExpression", (Expression<Func<string>>)(() => RecordSearchTerm));
                                // SearchBox, and Search below, are set only after the toolbar has
                                // rendered.
                                searchBuilder.AddComponentReferenceCapture(376, value => { SearchBox = (Syncfusion.Blazor.Inputs.SfTextBox)value; });
                                searchBuilder.CloseComponent();
                                searchBuilder.AddMarkupContent(377, "\r\n                                    ");
                                searchBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(378);
                                searchBuilder.AddComponentParameter(379, "id", "Search");
                                // The button runs onSearchClick with the mouse event. Its label
                                // comes from the child content below.
                                searchBuilder.AddComponentParameter(380, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onSearchClick));
                                searchBuilder.AddAttribute(381, "ChildContent", (RenderFragment)(buttonBuilder =>
                                {
                                    buttonBuilder.AddContent(382, "Suchen");
                                }));
                                searchBuilder.AddComponentReferenceCapture(383, value => { Search = (Syncfusion.Blazor.Buttons.SfButton)value; });
                                searchBuilder.CloseComponent();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        toolbarContent.CloseComponent();
                    }));
                    toolbarBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // TransactionGrid is assigned after the grid renders. It is null while supplydata is
            // null and during the first render pass, so code calling grid methods needs to run
            // after that, for example in an event handler.
            builder.AddComponentReferenceCapture(384, value => { TransactionGrid = (SfGrid<SuppliesTransaction>)value; });
            builder.CloseComponent();
            builder.AddMarkupContent(385, "\r\n        ");

            // Modal delete confirmation, shown while VisibilityDeleteTX is true. Its header and
            // question come from StrRec.
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(386);
            builder.AddComponentParameter(387, "Width", "350px");
            builder.AddComponentParameter(388, "MinHeight", "150px");
            builder.AddComponentParameter(389, "ShowCloseIcon", true);
            builder.AddComponentParameter(390, "AllowPrerender", true);
            builder.AddComponentParameter(391, "IsModal", true);
            builder.AddComponentParameter(392, "Visible", VisibilityDeleteTX);
            // When the dialog closes itself, for example through the close icon, VisibleChanged
            // writes false back so the field matches what is shown. Without it, the next render
            // would reopen the dialog.
            builder.AddComponentParameter(393, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { VisibilityDeleteTX = value; }));
            builder.AddAttribute(394, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(395);
                dialogBuilder.AddAttribute(396, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(397, (string)StrRec["SuppliesPageTXDeleteHeader"]);
                }));
                dialogBuilder.AddAttribute(398, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(399, "div");
                    contentBuilder.AddContent(400, (string)StrRec["SuppliesPageTXDeleteQuestion"]);
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(401, "\r\n            ");
                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(402);
                dialogBuilder.AddAttribute(403, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(404);
                    buttonsBuilder.AddComponentParameter(405, "Content", "Ok");
                    buttonsBuilder.AddComponentParameter(406, "IsPrimary", true);
                    // Ok runs ConfirmDeleteButtonClick. The localized cancel button runs
                    // CancelDeleteButtonClick. Both buttons are marked primary.
                    buttonsBuilder.AddComponentParameter(407, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmDeleteButtonClick));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(408, "\r\n                ");
                    buttonsBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(409);
                    buttonsBuilder.AddComponentParameter(410, "Content", (string)StrRec["SuppliesPageTXDeleteCancel"]);
                    buttonsBuilder.AddComponentParameter(411, "IsPrimary", true);
                    buttonsBuilder.AddComponentParameter(412, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelDeleteButtonClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(413, "\r\n\r\n        ");

            // Modal message dialog driven by VisibilityTXErrorMessage, with VisibleChanged keeping
            // the flag in sync on close.
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(414);
            builder.AddComponentParameter(415, "Width", "350px");
            builder.AddComponentParameter(416, "MinHeight", "150px");
            builder.AddComponentParameter(417, "ShowCloseIcon", true);
            builder.AddComponentParameter(418, "AllowPrerender", true);
            builder.AddComponentParameter(419, "IsModal", true);
            builder.AddComponentParameter(420, "Visible", VisibilityTXErrorMessage);
            builder.AddComponentParameter(421, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { VisibilityTXErrorMessage = value; }));
            builder.AddAttribute(422, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(423);
                dialogBuilder.AddAttribute(424, "Header", (RenderFragment)(headerBuilder =>
                {
                    // The header always comes from the SuppliesPageTXDeleteHeaderNoSelection
                    // resource, whatever PromptErrorMessage says.
                    headerBuilder.AddContent(425, (string)StrRec["SuppliesPageTXDeleteHeaderNoSelection"]);
                }));
                dialogBuilder.AddAttribute(426, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(427, "div");
                    // PromptErrorMessage is read at render time. Setting it in the same handler
                    // that raises VisibilityTXErrorMessage makes the dialog open with that text.
                    contentBuilder.AddContent(428, PromptErrorMessage);
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(429, "\r\n            ");
                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(430);
                dialogBuilder.AddAttribute(431, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(432);
                    buttonsBuilder.AddComponentParameter(433, "Content", "Ok");
                    buttonsBuilder.AddComponentParameter(434, "IsPrimary", true);
                    // The only button is Ok, which runs ConfirmDNoSelectionButtonClick. Closing
                    // through the icon updates only the visibility flag.
                    buttonsBuilder.AddComponentParameter(435, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmDNoSelectionButtonClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            // Closes the gridStyle wrapper that encloses the grid and both dialogs.
            builder.CloseElement();
        }
    }
}
