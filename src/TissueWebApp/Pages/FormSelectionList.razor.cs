/*
 * Renders the page that manages form selection lists: a paged, filterable master grid of lists in
 * which each expanded row shows a detail grid of that list's items. Until the inherited
 * formSelectionLists collection is loaded, only a loading line appears in place of the grid. Grid
 * actions, row clicks, detail expand and collapse, and toolbar and dialog button clicks all call
 * the page's handler methods. Those handlers share state with this markup: the selected list and
 * item, the add/edit flag, the response texts and the toast fields. The grids, the two
 * delete-confirmation dialogs and the toast are captured into fields so the handlers can drive
 * them after rendering.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;

using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;


namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    /// <summary>
    /// Maps the URL path /formSelectionLists to this component, so the router renders it for that
    /// address.
    /// </summary>
    [Route("/formSelectionLists")]
    public class FormSelectionListPage : FormSelectionListBase
    {
        /// <summary>
        /// The localizer supplies the page heading, the name column header and both edit-dialog
        /// captions; the other labels in the markup are fixed literal strings.
        /// </summary>
        [Inject]
        private IStringLocalizer<StringResources> StrRec { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Each integer passed to the builder is a sequence number that the Blazor renderer uses to
        /// match frames between renders. Every number must stay fixed for its position in the code
        /// and rise in source order, so reusing or reordering them disturbs diffing of the grids
        /// and dialogs.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "h3");
            // Indexing the localizer by key returns the translated heading. If the key has no
            // resource entry, the key text itself is shown.
            __builder.AddContent(1, (StrRec)["FormSelectListPageLists"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(2, "\r\n<br>");

            // Only null counts as still loading. An empty but non-null collection takes the else
            // branch and renders an empty grid with its toolbar, so adding is still possible.
            if (formSelectionLists == null)
            {
                // Static placeholder markup. The delete dialogs, toast and style block after this
                // if/else render in both branches.
                __builder.AddMarkupContent(3, "<p><em>Lade Auswahllisten ...</em></p>");
            }
            else
            {
                // Three nested layout divs wrap the status lines and the grid. They are closed by
                // the three CloseElement calls after the grid closes, so any new element opened
                // inside them needs its own matching close.
                __builder.OpenElement(4, "div");
                __builder.AddAttribute(5, "class", "col-lg-12 control-section");
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "class", "content-wrapper");
                __builder.OpenElement(8, "div");
                __builder.AddAttribute(9, "class", "row");

                __builder.OpenElement(10, "div");
                // The class on this div styles the success text in UI_Response. The red div below
                // shows UI_ErrorResponse. Both divs are always emitted and are simply empty when
                // their strings are empty.
                __builder.AddAttribute(11, "class", "UI_Response_darkgreen_f");
                __builder.AddContent(12, UI_Response);
                __builder.CloseElement();
                __builder.AddMarkupContent(13, "\r\n                ");

                __builder.OpenElement(14, "div");
                __builder.AddAttribute(15, "class", "UI_Response_red_f");
                __builder.AddContent(16, UI_ErrorResponse);
                __builder.CloseElement();
                __builder.AddMarkupContent(17, "\r\n                ");

                // The master grid binds the list records. Its component reference is captured into
                // formSellistGrid just before it closes, which gives the handlers a handle on it
                // after the first render.
                __builder.OpenComponent(18, typeof(SfGrid<FormSelectionList>));
                // The grid reads the same collection instance that the null check above tested.
                // Records added to or removed from it by handlers appear after the next render or
                // refresh.
                __builder.AddAttribute(19, "DataSource", formSelectionLists);
                __builder.AddAttribute(20, "AllowFiltering", true);
                // Sorting is off while filtering, resizing, paging and text wrapping are on.
                __builder.AddAttribute(21, "AllowSorting", false);
                __builder.AddAttribute(22, "AllowResizing", true);
                __builder.AddAttribute(23, "AllowPaging", true);
                __builder.AddAttribute(24, "AllowTextWrap", true);
                // The toolbar item set comes from ToolbarItemsLists, so which add, edit or delete
                // buttons appear is decided there and not in this markup.
                __builder.AddAttribute(25, "Toolbar", ToolbarItemsLists);
                // The grid height follows the viewport minus a fixed allowance for the heading and
                // status area. With a 900px-high window the grid gets 900 − 320 = 580px, and it
                // shrinks further on short screens.
                __builder.AddAttribute(26, "Height", "calc(100vh - 320px)");

                __builder.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    // The event wiring binds the grid's data-bound, detail collapse, expand and
                    // expanding, record click and action begin/complete callbacks to the page's
                    // handlers. Creating each callback with this as receiver makes the page
                    // re-render after the handler completes.
                    __builder2.OpenComponent(28, typeof(GridEvents<FormSelectionList>));
                    __builder2.AddAttribute(29, "OnDataBound", (Microsoft.AspNetCore.Components.EventCallback<BeforeDataBoundArgs<FormSelectionList>>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<BeforeDataBoundArgs<FormSelectionList>>(this, Grid_OnDataBound)));
                    __builder2.AddAttribute(30, "DetailsCollapsed", (Microsoft.AspNetCore.Components.EventCallback<DetailsCollapsedEventArgs<FormSelectionList>>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DetailsCollapsedEventArgs<FormSelectionList>>(this, DetailsCollapsededEvent)));
                    __builder2.AddAttribute(31, "DetailsExpanded", (Microsoft.AspNetCore.Components.EventCallback<DetailsExpandedEventArgs<FormSelectionList>>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DetailsExpandedEventArgs<FormSelectionList>>(this, DetailsExpandedEvent)));
                    __builder2.AddAttribute(32, "DetailsExpanding", (Microsoft.AspNetCore.Components.EventCallback<DetailsExpandingEventArgs<FormSelectionList>>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DetailsExpandingEventArgs<FormSelectionList>>(this, DetailsExpandingEvent)));
                    // A click on a row calls selectionlistselect with the clicked record in the
                    // event args.
                    __builder2.AddAttribute(33, "OnRecordClick", (Microsoft.AspNetCore.Components.EventCallback<RecordClickEventArgs<FormSelectionList>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<RecordClickEventArgs<FormSelectionList>, Task>(selectionlistselect)));
                    // The begin and complete handlers for grid actions run around each add, edit,
                    // delete or similar action, so any checks or saving for list records belong
                    // there.
                    __builder2.AddAttribute(34, "OnActionBegin", (Microsoft.AspNetCore.Components.EventCallback<ActionEventArgs<FormSelectionList>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<ActionEventArgs<FormSelectionList>, Task>(ActionBeginHandlerAsyncList)));
                    __builder2.AddAttribute(35, "OnActionComplete", (Microsoft.AspNetCore.Components.EventCallback<ActionEventArgs<FormSelectionList>>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<ActionEventArgs<FormSelectionList>, Task>(ActionCompleteHandlerAsyncList)));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(36, "\r\n                    ");
                    __builder2.OpenComponent<GridFilterSettings>(37);
                    // Excel-style filtering is the grid-wide default. The name column replaces it
                    // with a menu filter.
                    __builder2.AddAttribute(38, "Type", FilterType.Excel);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(39, "\r\n                     ");
                    __builder2.OpenComponent<GridPageSettings>(40);
                    // Ten lists per page: with 25 lists the pager shows 3 pages (10, 10, 5).
                    __builder2.AddAttribute(41, "PageSize", 10);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(42, "\r\n                     ");
                    __builder2.OpenComponent<GridEditSettings>(43);
                    __builder2.AddAttribute(44, "AllowAdding", true);
                    __builder2.AddAttribute(45, "AllowEditing", true);
                    __builder2.AddAttribute(46, "AllowDeleting", true);
                    // Add and edit happen in a modal dialog rather than inline, and the dialog's
                    // header comes from the template below.
                    __builder2.AddAttribute(47, "Mode", EditMode.Dialog);

                    // The header template is evaluated each time the edit dialog renders, so the
                    // caption reflects isAddListOperation at that moment.
                    __builder2.AddAttribute(48, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder3) =>
                    {
                        string dialogCaption = "";
                        // False selects the edit caption and true selects the add caption.
                        // Whatever sets this flag must do so before the dialog opens, or the
                        // dialog shows the previous operation's caption.
                        if (isAddListOperation == false)//EditOperation
                            dialogCaption = (StrRec)["GridEditDialogCaption"];
                        else //AddOperation
                            dialogCaption = (StrRec)["GridAddDialogCaption"];

                        __builder3.OpenElement(49, "span");
                        __builder3.AddContent(50, dialogCaption);
                        __builder3.CloseElement();
                    }
                    ));

                    //GridEditSettings
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(51, "\r\n\r\n                    ");

                    //GridColumns
                    __builder2.OpenComponent<GridColumns>(52);

                    __builder2.AddAttribute(53, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {

                        // Id is the hidden key of list rows. IsIdentity tells the grid the value
                        // is generated elsewhere, so the add dialog does not ask for it.
                        __builder3.OpenComponent<GridColumn>(54);
                        __builder3.AddAttribute(55, "Field", "Id");
                        __builder3.AddAttribute(56, "HeaderText", "ID");
                        __builder3.AddAttribute(57, "TextAlign", TextAlign.Right);
                        __builder3.AddAttribute(58, "IsPrimaryKey", true);
                        __builder3.AddAttribute(59, "IsIdentity", true);
                        __builder3.AddAttribute(60, "Visible", false);
                        __builder3.AddAttribute(61, "Width", "200");
                        __builder3.CloseComponent();

                        __builder3.AddMarkupContent(62, "\r\n                        ");

                        // The only visible column of the master grid is the list name, with a
                        // localized header.
                        __builder3.OpenComponent<GridColumn>(63);
                        __builder3.AddAttribute(64, "Field", "FormSelectionListName");
                        __builder3.AddAttribute(65, "HeaderText", (StrRec)["FormSelectListPageName"]);
                        __builder3.AddAttribute(66, "TextAlign", TextAlign.Right);
                        __builder3.AddAttribute(67, "Width", "200");


                        // A per-column FilterSettings object overrides the grid's Excel filter, so
                        // this column gets the simpler menu filter.
                        __builder3.AddAttribute(68, "FilterSettings", new FilterSettings { Type = FilterType.Menu });
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(69, "\r\n                        ");

                        // The hidden Guid column is also flagged as key and identity, so it is
                        // carried with each record but never edited in the dialog.
                        __builder3.OpenComponent<GridColumn>(70);
                        __builder3.AddAttribute(71, "Field", "FormSelectionListGuid");
                        __builder3.AddAttribute(72, "HeaderText", "ID");
                        __builder3.AddAttribute(73, "Visible", false);
                        __builder3.AddAttribute(74, "TextAlign", TextAlign.Right);
                        __builder3.AddAttribute(75, "IsPrimaryKey", true);
                        __builder3.AddAttribute(76, "IsIdentity", true);
                        __builder3.AddAttribute(77, "Width", "200");
                        __builder3.CloseComponent();
                    }

                    ));


                    //GridColumns
                    __builder2.CloseComponent();

                    __builder2.AddMarkupContent(78, "\r\n                    ");

                    __builder2.OpenComponent<GridTemplates>(79);
                    // The detail template renders when a master row expands. The grid passes that
                    // row's record as context, and each expanded row gets its own heading and item
                    // grid.
                    __builder2.AddAttribute(80, "DetailTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder3) =>
                    {

                        // The context is cast to the list record so its name and Id can drive the
                        // heading, the item filter and the toolbar closure below.
                        var formSelList = context as FormSelectionList;
                        __builder3.OpenElement(81, "h5");
                        __builder3.OpenElement(82, "b");
                        __builder3.AddContent(83, "Items for ");
                        __builder3.AddContent(84, formSelList.FormSelectionListName);
                        __builder3.CloseElement();
                        __builder3.CloseElement();

                        __builder3.AddMarkupContent(85, "\r\n                            ");
                        // Inside the detail row, a nested grid shows the list's items. Its
                        // reference is captured into formSellistItemGrid before it closes, and
                        // every expanded detail grid writes that same field.
                        __builder3.OpenComponent(86, typeof(SfGrid<FormSelectionListItem>));
                        // All detail grids bind the same item collection and rely on the Query
                        // below to show only the rows belonging to their parent list.
                        __builder3.AddAttribute(87, "DataSource", formSelectionListItems);
                        __builder3.AddAttribute(88, "AllowTextWrap", false);
                        __builder3.AddAttribute(89, "Toolbar", ToolbarItemsListItems);
                        // The grid applies this filter to the shared items. For a parent list with
                        // Id 7, only items whose FormSelectionListId equals 7 are shown, while
                        // items of list 8 stay in the collection but are hidden in that detail
                        // grid.
                        __builder3.AddAttribute(90, "Query", (new Query()).Where("FormSelectionListId", "equal", formSelList.Id));

                        __builder3.AddAttribute(91, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent(92, typeof(GridEvents<FormSelectionListItem>));
                            // The item grid's action begin and complete callbacks go to handlers
                            // separate from the master grid's, so item saves and deletes are
                            // handled on their own path.
                            __builder4.AddAttribute(93, "OnActionBegin", (Microsoft.AspNetCore.Components.EventCallback<ActionEventArgs<FormSelectionListItem>>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<ActionEventArgs<FormSelectionListItem>, Task>(ActionBeginHandlerAsyncListItem))));
                            __builder4.AddAttribute(94, "OnActionComplete", (Microsoft.AspNetCore.Components.EventCallback<ActionEventArgs<FormSelectionListItem>>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<ActionEventArgs<FormSelectionListItem>, Task>(ActionCompleteHandlerAsyncListItem))));
                            // The lambda captures formSelList.Id at render time. A toolbar click
                            // in a detail grid therefore tells ToolbarClickHandlerListItem which
                            // parent list the click belongs to.
                            __builder4.AddAttribute(95, "OnToolbarClick", (Microsoft.AspNetCore.Components.EventCallback<ClickEventArgs>)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ClickEventArgs>(this, (Func<ClickEventArgs, Task>)((e) => ToolbarClickHandlerListItem(e, formSelList.Id)))));
                            __builder4.CloseComponent();

                            __builder4.AddMarkupContent(96, "\r\n\r\n                                ");
                            // Item add, edit and delete also use a modal dialog. No header
                            // template is set, so the grid's default header applies.
                            __builder4.OpenComponent<GridEditSettings>(97);
                            __builder4.AddAttribute(98, "Mode", EditMode.Dialog);
                            __builder4.AddAttribute(99, "AllowAdding", true);
                            __builder4.AddAttribute(100, "AllowEditing", true);
                            __builder4.AddAttribute(101, "AllowDeleting", true);
                            __builder4.CloseComponent();

                            __builder4.AddMarkupContent(102, "\r\n                                ");
                            __builder4.OpenComponent<GridPageSettings>(103);
                            // Five items per page. A list with 12 items shows pages of 5, 5 and 2
                            // in its detail row.
                            __builder4.AddAttribute(104, "PageSize", 5);
                            __builder4.CloseComponent();

                            __builder4.AddMarkupContent(105, "\r\n                                ");

                            __builder4.OpenComponent<GridColumns>(106);
                            __builder4.AddAttribute(107, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                            {
                                // The item Id is the hidden primary key, so the grid locates
                                // edited or deleted item rows by this value.
                                __builder5.OpenComponent<GridColumn>(108);
                                __builder5.AddAttribute(109, "Field", "Id");
                                __builder5.AddAttribute(110, "IsPrimaryKey", true);
                                __builder5.AddAttribute(111, "HeaderText", "Id");
                                __builder5.AddAttribute(112, "Visible", false);
                                __builder5.AddAttribute(113, "TextAlign", TextAlign.Justify);
                                __builder5.AddAttribute(114, "Width", "100");
                                __builder5.CloseComponent();

                                __builder5.AddMarkupContent(115, "\r\n                                    ");
                                __builder5.OpenComponent<GridColumn>(116);
                                // A hidden column bound to the FormSelectionList field, labelled
                                // Id, with no key flag set.
                                __builder5.AddAttribute(117, "Field", "FormSelectionList");
                                __builder5.AddAttribute(118, "HeaderText", "Id");
                                __builder5.AddAttribute(119, "Visible", false);
                                __builder5.AddAttribute(120, "TextAlign", TextAlign.Justify);
                                __builder5.AddAttribute(121, "Width", "100");
                                __builder5.CloseComponent();

                                __builder5.AddMarkupContent(122, "\r\n                                    ");
                                __builder5.OpenComponent<GridColumn>(123);
                                // The item Guid column is hidden like the list Guid in the master
                                // grid.
                                __builder5.AddAttribute(124, "Field", "FormSelectionListItemGuid");
                                __builder5.AddAttribute(125, "HeaderText", "FormSelectionListGuid");
                                __builder5.AddAttribute(126, "Visible", false);
                                __builder5.AddAttribute(127, "TextAlign", TextAlign.Justify);
                                __builder5.AddAttribute(128, "Width", "100");
                                __builder5.CloseComponent();

                                __builder5.AddMarkupContent(129, "\r\n                                    ");
                                __builder5.OpenComponent<GridColumn>(130);
                                // The value column is visible and filtered through a menu, like
                                // the list name column.
                                __builder5.AddAttribute(131, "Field", "FormSelectionListItemValue");
                                __builder5.AddAttribute(132, "HeaderText", "Wert");
                                __builder5.AddAttribute(133, "TextAlign", TextAlign.Right);
                                __builder5.AddAttribute(134, "Width", "200");
                                __builder5.AddAttribute(135, "FilterSettings", new FilterSettings { Type = FilterType.Menu });
                                __builder5.CloseComponent();

                                __builder5.AddMarkupContent(136, "\r\n                                    ");
                                __builder5.OpenComponent<GridColumn>(137);
                                // The text column is visible and uses the grid's default filter
                                // type.
                                __builder5.AddAttribute(138, "Field", "FormSelectionListItemText");
                                __builder5.AddAttribute(139, "HeaderText", "Text");
                                __builder5.AddAttribute(140, "Visible", true);
                                __builder5.AddAttribute(141, "TextAlign", TextAlign.Right);
                                __builder5.AddAttribute(142, "Width", "100");
                                __builder5.CloseComponent();

                                __builder5.AddMarkupContent(143, "\r\n                                    ");
                                __builder5.OpenComponent<GridColumn>(144);
                                // The active column shows each item's active value under the
                                // header Aktiv.
                                __builder5.AddAttribute(145, "Field", "FormSelectionListItemActive");
                                __builder5.AddAttribute(146, "HeaderText", "Aktiv");
                                __builder5.AddAttribute(147, "Visible", true);
                                __builder5.AddAttribute(148, "TextAlign", TextAlign.Justify);
                                __builder5.AddAttribute(149, "Width", "100");
                                __builder5.CloseComponent();
                            }
                            ));
                            // GridColumns
                            __builder4.CloseComponent();
                        }
                        ));
                        //implicit sfgrid in detailtemplate
                        __builder3.AddComponentReferenceCapture(150, (__value) => formSellistItemGrid = (SfGrid<FormSelectionListItem>)__value);
                        __builder3.CloseComponent();
                    }
                    ));
                    // SfGrid GridTemplates 
                    __builder2.CloseComponent();
                }
                ));
                // SfGrid
                __builder.AddComponentReferenceCapture(151, (__value) => formSellistGrid = (SfGrid<FormSelectionList>)__value);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            //Delete ConfirmationDialog
            __builder.OpenComponent<SfDialog>(152);
            // The dialog for confirming a list delete is modal, 250px wide and starts hidden. Its
            // reference is captured into DialogList so the handlers can open and close it.
            __builder.AddAttribute(153, "Width", "250px");
            __builder.AddAttribute(154, "Visible", false);
            __builder.AddAttribute(155, "ShowCloseIcon", true);
            __builder.AddAttribute(156, "IsModal", true);

            __builder.AddAttribute(157, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                //DialogEvents
                __builder2.OpenComponent<DialogEvents>(158);
                // The list and item dialogs both route their Closed event to the same Closed
                // handler, so that handler cannot tell from its wiring alone which dialog closed.
                __builder2.AddAttribute(159, "Closed", (Microsoft.AspNetCore.Components.EventCallback<CloseEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<CloseEventArgs>(this, Closed));
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(160, "\r\n    ");

                //Header And COntent
                __builder2.OpenComponent<DialogTemplates>(161);
                // The header and the message text are fixed English strings, unlike the localized
                // heading and captions above.
                __builder2.AddAttribute(162, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {

                    __builder3.AddContent(163, " Delete Record");
                }
                ));

                __builder2.AddAttribute(164, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {

                    __builder3.AddContent(165, " You are about to Delete  Record ");
                    // SelectedListData is read whenever this content fragment renders. It must be
                    // non-null by then, and it should hold the record chosen for deletion so the
                    // right name is shown.
                    __builder3.AddContent(166, SelectedListData.FormSelectionListName);
                    __builder3.AddContent(167, " ... Are you sure?");
                }
                ));

                __builder2.CloseComponent();
                __builder2.AddMarkupContent(168, "\r\n    ");


                __builder2.OpenComponent<DialogButtons>(169);
                __builder2.AddAttribute(170, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {

                    __builder3.OpenComponent<DialogButton>(171);
                    // OK is the primary button and calls OkClickAsyncList, which is where the list
                    // delete proceeds after confirmation.
                    __builder3.AddAttribute(172, "OnClick", (Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OkClickAsyncList));
                    __builder3.AddAttribute(173, "Content", "OK");
                    __builder3.AddAttribute(174, "IsPrimary", true);
                    __builder3.CloseComponent();


                    __builder3.AddMarkupContent(175, "\r\n        ");

                    __builder3.OpenComponent<DialogButton>(176);
                    // Cancel calls CancelClickList and leaves the delete decision to that handler.
                    __builder3.AddAttribute(177, "OnClick", (Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CancelClickList));
                    __builder3.AddAttribute(178, "Content", "Cancel");
                    __builder3.CloseComponent();

                }
                ));
                // DialogButtons
                __builder2.CloseComponent();
            }
            ));
            // SfDialog
            __builder.AddComponentReferenceCapture(179, (__value) => DialogList = (SfDialog)__value);
            __builder.CloseComponent();

            __builder.AddMarkupContent(180, "\r\n\r\n");

            //ToastObj
            __builder.OpenComponent<SfToast>(181);
            // The title, text and CSS class come from fields, so a handler sets ToastTitle,
            // ToastContent and ToastCssClass before showing the toast, and the page must re-render
            // for new values to reach it.
            __builder.AddAttribute(182, "Title", ToastTitle);
            __builder.AddAttribute(183, "Content", ToastContent);
            __builder.AddAttribute(184, "ShowCloseButton", true);
            __builder.AddAttribute(185, "CssClass", ToastCssClass);
            __builder.AddAttribute(186, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<ToastPosition>(187);
                // This toast appears centred in the viewport.
                __builder2.AddAttribute(188, "X", "Center");
                __builder2.AddAttribute(189, "Y", "Center");
                __builder2.CloseComponent();
            }
            ));
            // The handlers reach the toast through the captured ToastObj reference.
            __builder.AddComponentReferenceCapture(190, (__value) => ToastObj = (SfToast)__value);
            __builder.CloseComponent();

            __builder.AddMarkupContent(191, "\r\n");

            //Selection List Item Delete ConfirmationDialog
            __builder.OpenComponent<SfDialog>(192);
            // The item delete dialog mirrors the list dialog and is captured into DialogListItem.
            __builder.AddAttribute(193, "Width", "250px");
            __builder.AddAttribute(194, "Visible", false);
            __builder.AddAttribute(195, "ShowCloseIcon", true);
            __builder.AddAttribute(196, "IsModal", true);

            __builder.AddAttribute(197, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                //DialogEvents
                __builder2.OpenComponent<DialogEvents>(198);
                __builder2.AddAttribute(199, "Closed", (Microsoft.AspNetCore.Components.EventCallback<CloseEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<CloseEventArgs>(this, Closed));
                __builder2.CloseComponent();

                __builder2.AddMarkupContent(200, "\r\n    ");

                //Header And COntent
                __builder2.OpenComponent<DialogTemplates>(201);
                __builder2.AddAttribute(202, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {

                    __builder3.AddContent(203, " Delete Record");
                }
                ));

                __builder2.AddAttribute(204, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {

                    __builder3.AddContent(205, " You are about to Delete  Record ");
                    // SelectedListItemData supplies the item's text in the confirmation message
                    // and must be non-null whenever this fragment renders.
                    __builder3.AddContent(206, SelectedListItemData.FormSelectionListItemText);
                    __builder3.AddContent(207, "... Are you sure?");
                }
                ));

                __builder2.CloseComponent();
                __builder2.AddMarkupContent(208, "\r\n    ");


                __builder2.OpenComponent<DialogButtons>(209);
                __builder2.AddAttribute(210, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {

                    __builder3.OpenComponent<DialogButton>(211);
                    // OK calls OkClickAsyncListItem, so item deletes are confirmed through
                    // handlers separate from list deletes.
                    __builder3.AddAttribute(212, "OnClick", (Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OkClickAsyncListItem));
                    __builder3.AddAttribute(213, "Content", "OK");
                    __builder3.AddAttribute(214, "IsPrimary", true);
                    __builder3.CloseComponent();


                    __builder3.AddMarkupContent(215, "\r\n        ");

                    __builder3.OpenComponent<DialogButton>(216);
                    // Cancel for the item dialog calls CancelClickListItem.
                    __builder3.AddAttribute(217, "OnClick", (Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CancelClickListItem));
                    __builder3.AddAttribute(218, "Content", "Cancel");
                    __builder3.CloseComponent();

                }
                ));
                // DialogButtons
                __builder2.CloseComponent();
            }
            ));
            // SfDialog
            __builder.AddComponentReferenceCapture(219, (__value) => DialogListItem = (SfDialog)__value);
            __builder.CloseComponent();

            __builder.AddMarkupContent(220, "\r\n\r\n");

            //ToastObj
            __builder.OpenComponent<SfToast>(221);
            // A second toast uses the same title, content and CSS fields as the centred one.
            __builder.AddAttribute(222, "Title", ToastTitle);
            __builder.AddAttribute(223, "Content", ToastContent);
            __builder.AddAttribute(224, "ShowCloseButton", true);
            __builder.AddAttribute(225, "CssClass", ToastCssClass);
            __builder.AddAttribute(226, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<ToastPosition>(227);
                // This toast is placed at the top right of the viewport.
                __builder2.AddAttribute(228, "X", "Right");
                __builder2.AddAttribute(229, "Y", "Top");
                __builder2.CloseComponent();
            }
            ));
            __builder.AddComponentReferenceCapture(230, (__value) => ToastObj = (SfToast)__value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(231, "\r\n");
            // An inline style block that overrides the glyphs of the grid's expand and collapse
            // arrows and gives toolbar buttons a light blue background. It also carries the
            // detailtable and photo style rules.
            __builder.AddMarkupContent(232, "<style type=\"text/css\" class=\"cssStyles\">\r\n    .detailtable td {\r\n        font-size: 13px;\r\n        padding: 4px;\r\n        max-width: 0;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        white-space: nowrap;\r\n    }\r\n\r\n    .photo {\r\n        width: 100px;\r\n        height: 100px;\r\n        border-radius: 50px;\r\n        box-shadow: inset 0 0 1px #e0e0e0, inset 0 0 14px rgba(0,0,0,0.2);\r\n    }\r\n\r\n    .e-grid .e-icon-grightarrow::before {\r\n        content: \"\\e7a9\";\r\n    }\r\n\r\n    .e-grid .e-icon-gdownarrow::before {\r\n        content: \"\\e7fe\";\r\n    }\r\n\r\n    .e-toolbar-item .e-tbar-btn {\r\n        background-color: lightblue;\r\n    }\r\n</style>");
        }
    }
}
