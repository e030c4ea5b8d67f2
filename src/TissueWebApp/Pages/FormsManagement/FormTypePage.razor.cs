/*
 * Renders the /formtype page, which lists FormType records in a Syncfusion grid with paging,
 * sorting, menu filtering, column resizing and inline add, edit and delete, and shows a toast
 * beside it. The row data, toolbar items, action handlers and toast title, content and CSS class
 * all come from members of FormTypeBase. This class only builds the render tree and wires those
 * members into the components. Grid action begin and complete events go to ActionBeginHandlerAsync
 * and ActionCompleteHandlerAsync. The rendered grid and toast instances are captured into
 * FormTypeGrid and ToastObj.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Localization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    /// <summary>
    /// The route makes the component reachable at /formtype. The page has no markup file, so its
    /// whole UI comes from the hand-built render tree below.
    /// </summary>
    [Route("/formtype")]
    public class FormTypePage : FormTypeBase
    {
        /// <summary>
        /// Resource keys are looked up on every render, so the heading and column headers follow
        /// the current UI culture.
        /// </summary>
        [Inject]
        private IStringLocalizer<TissueWebApp.Resources.Shared.StringResources> StrRec { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// The integer sequence numbers are literal and fixed per call site, because Blazor's
        /// diffing matches frames by them. A newly added frame needs its own unused number, and
        /// existing numbers should not be renumbered or reused.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle sets the browser document title to a fixed string rather than a localized
            // one.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(2, "Zalreto Spectrum");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n");
            builder.OpenElement(4, "h3");
            builder.AddContent(5, (string)StrRec["FormTypePageFormTypes"]);
            builder.CloseElement();
            builder.AddMarkupContent(6, "\r\n<br>\r\n\r\n");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "form-row");

            // DataSource is read from FormTypes on each render, so replacing that collection and
            // re-rendering refreshes the grid rows.
            builder.OpenComponent<SfGrid<FormType>>(9);
            builder.AddComponentParameter(10, "DataSource", FormTypes);
            builder.AddAttribute(11, "AllowEditing", "true");
            builder.AddComponentParameter(12, "AllowPaging", true);
            builder.AddComponentParameter(13, "AllowSorting", true);
            builder.AddComponentParameter(14, "AllowFiltering", true);
            builder.AddComponentParameter(15, "AllowResizing", true);
            builder.AddComponentParameter(16, "Toolbar", ToolbarItems);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<GridEvents<FormType>>(18);
                // Creating the callbacks with this as receiver makes the component re-render after
                // each handler finishes. Toast or data changes made in a handler then appear
                // without an explicit StateHasChanged.
                gridBuilder.AddComponentParameter(19, "OnActionBegin",
                    EventCallback.Factory.Create<ActionEventArgs<FormType>>(this, ActionBeginHandlerAsync));
                gridBuilder.AddComponentParameter(20, "OnActionComplete",
                    EventCallback.Factory.Create<ActionEventArgs<FormType>>(this, ActionCompleteHandlerAsync));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(21, "\r\n        ");

                gridBuilder.OpenComponent<GridFilterSettings>(22);
                // Menu filtering is set grid-wide here, and each visible data column below repeats
                // the same Menu filter type.
                gridBuilder.AddComponentParameter(23, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(24, "\r\n        ");

                gridBuilder.OpenComponent<GridEditSettings>(25);
                gridBuilder.AddComponentParameter(26, "AllowAdding", true);
                gridBuilder.AddComponentParameter(27, "AllowEditing", true);
                gridBuilder.AddComponentParameter(28, "AllowDeleting", true);
                // Normal mode edits one row inline. With the confirm dialog on, a delete waits for
                // the user's confirmation before the action proceeds.
                gridBuilder.AddComponentParameter(29, "Mode", EditMode.Normal);
                gridBuilder.AddComponentParameter(30, "ShowDeleteConfirmDialog", true);
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(31, "\r\n\r\n        ");

                gridBuilder.OpenComponent<GridColumns>(32);
                gridBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    columnsBuilder.OpenComponent<GridColumn>(34);
                    // FormTypeId is the primary key the grid uses to identify rows for edit and
                    // delete. Marking it as identity keeps it out of user input, and the column
                    // stays hidden, so its width has no visible effect.
                    columnsBuilder.AddComponentParameter(35, "Field", "FormTypeId");
                    columnsBuilder.AddComponentParameter(36, "HeaderText", "ID");
                    columnsBuilder.AddComponentParameter(37, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columnsBuilder.AddComponentParameter(38, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(39, "IsIdentity", true);
                    columnsBuilder.AddComponentParameter(40, "Visible", false);
                    columnsBuilder.AddComponentParameter(41, "Width", "200");
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(42, "\r\n            ");

                    columnsBuilder.OpenComponent<GridColumn>(43);
                    columnsBuilder.AddComponentParameter(44, "Field", "FormTypeDisplayname");
                    columnsBuilder.AddComponentParameter(45, "HeaderText", (string)StrRec["FormTypePageDisplayName"]);
                    columnsBuilder.AddComponentParameter(46, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columnsBuilder.AddComponentParameter(47, "Width", "200");
                    // The Required rule stops the grid from saving a row whose display name is
                    // empty. The namespace and description columns apply the same rule.
                    columnsBuilder.AddComponentParameter(48, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true });
                    columnsBuilder.AddComponentParameter(49, "FilterSettings", new Syncfusion.Blazor.Grids.FilterSettings { Type = Syncfusion.Blazor.Grids.FilterType.Menu });
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(50, "\r\n            ");

                    columnsBuilder.OpenComponent<GridColumn>(51);
                    columnsBuilder.AddComponentParameter(52, "Field", "FormTypeNamespace");
                    columnsBuilder.AddComponentParameter(53, "HeaderText", (string)StrRec["FormTypePageNameSpace"]);
                    columnsBuilder.AddComponentParameter(54, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columnsBuilder.AddComponentParameter(55, "Width", "200");
                    columnsBuilder.AddComponentParameter(56, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true });
                    columnsBuilder.AddComponentParameter(57, "FilterSettings", new Syncfusion.Blazor.Grids.FilterSettings { Type = Syncfusion.Blazor.Grids.FilterType.Menu });
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(58, "\r\n            ");

                    columnsBuilder.OpenComponent<GridColumn>(59);
                    columnsBuilder.AddComponentParameter(60, "Field", "FormTypeDescription");
                    columnsBuilder.AddComponentParameter(61, "HeaderText", (string)StrRec["FormTypePageDescription"]);
                    columnsBuilder.AddComponentParameter(62, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                    columnsBuilder.AddComponentParameter(63, "Width", "300");
                    columnsBuilder.AddComponentParameter(64, "ValidationRules", new Syncfusion.Blazor.Grids.ValidationRules { Required = true });
                    columnsBuilder.AddComponentParameter(65, "FilterSettings", new Syncfusion.Blazor.Grids.FilterSettings { Type = Syncfusion.Blazor.Grids.FilterType.Menu });
                    columnsBuilder.CloseComponent();
                    columnsBuilder.AddMarkupContent(66, "\r\n            ");

                    columnsBuilder.OpenComponent<GridColumn>(67);
                    // SignaturesRequired has no validation rule, so a row can be saved without it.
                    // Its narrow 50-pixel width suits a short value.
                    columnsBuilder.AddComponentParameter(68, "Field", "SignaturesRequired");
                    columnsBuilder.AddComponentParameter(69, "HeaderText", (string)StrRec["FormTypePageSignature"]);
                    columnsBuilder.AddComponentParameter(70, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
                    columnsBuilder.AddComponentParameter(71, "Width", "50");
                    columnsBuilder.AddComponentParameter(72, "FilterSettings", new Syncfusion.Blazor.Grids.FilterSettings { Type = Syncfusion.Blazor.Grids.FilterType.Menu });
                    columnsBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            // Reference capture has to follow every parameter of the grid and come before
            // CloseComponent. FormTypeGrid is only set once the grid has rendered, so it is null
            // during the first build.
            builder.AddComponentReferenceCapture(73, value => FormTypeGrid = (SfGrid<FormType>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(74, "\r\n\r\n    ");

            builder.OpenComponent<SfToast>(75);
            // Title, content and CSS class are bound to base-class properties, so the toast shows
            // whatever those values hold at the latest render.
            builder.AddComponentParameter(76, "Title", ToastTitle);
            builder.AddComponentParameter(77, "Content", ToastContent);
            builder.AddComponentParameter(78, "ShowCloseButton", true);
            builder.AddComponentParameter(79, "CssClass", ToastCssClass);
            builder.AddAttribute(80, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastPosition>(81);
                // The toast is anchored at the top-right corner of the viewport.
                toastBuilder.AddComponentParameter(82, "X", "Right");
                toastBuilder.AddComponentParameter(83, "Y", "Top");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(84, value => ToastObj = (SfToast)value);
            builder.CloseComponent();
            // This closes the form-row div opened for the grid, so both the grid and the toast sit
            // inside that container.
            builder.CloseElement();
            builder.AddMarkupContent(85, "\r\n\r\n\r\n");
            // The inline stylesheet does three things. It truncates detail-table cells with an
            // ellipsis, where max-width 0 lets the cells shrink enough for the overflow to clip.
            // It swaps the glyphs of the grid's expand and collapse arrow icons. It gives toolbar
            // buttons a light blue background.
            builder.AddMarkupContent(86, "<style type=\"text/css\" class=\"cssStyles\">\r\n    .detailtable td {\r\n        font-size: 13px;\r\n        padding: 4px;\r\n        max-width: 0;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        white-space: nowrap;\r\n    }\r\n\r\n    .e-grid .e-icon-grightarrow::before {\r\n        content: \"\\e7a9\";\r\n    }\r\n\r\n    .e-grid .e-icon-gdownarrow::before {\r\n        content: \"\\e7fe\";\r\n    }\r\n\r\n    .e-toolbar-item .e-tbar-btn {\r\n        background-color: lightblue;\r\n    }\r\n</style>");
        }
    }
}
