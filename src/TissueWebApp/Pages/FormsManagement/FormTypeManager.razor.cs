/*
 * Defines a routed Blazor page that lists FormType records in a Syncfusion grid and edits them in
 * a popup dialog. The grid has paging, sorting, filtering, column reordering and a toolbar. The
 * render method writes the whole page into a RenderTreeBuilder. The grid itself is opened through
 * the TypeInference helper at the bottom, which receives the data source, feature flags, toolbar
 * items, child content and a callback that stores the grid instance. Grid actions go to
 * ActionBeginHandlerAsync and ActionCompleteHandlerAsync, and the dialog's header and body read
 * page state (isAddOperation, txtDisplayName, txtNamespace) that those handlers and the bound text
 * boxes share. Visible text comes from the injected string localizer, and a toast at the top right
 * shows ToastTitle, ToastContent and ToastCssClass through the captured ToastObj.
 */
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;


namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    /// <summary>
    /// Routing maps the relative path /formtypemanager to this component, so links or navigation
    /// calls to this page must use exactly that path.
    /// </summary>
    [Route("/formtypemanager")]

    public class FormTypeManager : FormTypeManagerBase
    {
        /// <summary>
        /// Shared string localizer used for the heading, dialog captions, placeholders and column
        /// headers, each looked up by key. Injection fills it before the component's first render,
        /// which is when those lookups run.
        /// </summary>
        [Inject]
        private IStringLocalizer<PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared.StringResources>? StrRec { get; set; }

        [Inject]
        private NavigationManager? Navigation { get; set; }

        /// <summary>
        /// Builds the page in one pass: title, heading, the grid with its events, edit dialog and
        /// columns, the toast, and a style block. Each builder call carries a sequence number that
        /// is a fixed literal tied to its position. Blazor's diff uses these numbers to pair frames
        /// between renders, so they must stay constant and unique here; computing them or reusing
        /// one breaks incremental updates.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The browser tab title is a fixed string, not a localized one, unlike the rest of the
            // page text.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(2, "Zalreto Spectrum");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n\r\n");
            // The heading shows the localized value for "FormTypePageFormTypes". The cast to the
            // non-generic interface only selects its string indexer, and the returned
            // LocalizedString is written as text content.
            __builder.OpenElement(4, "h3");
            __builder.AddContent(5, 
                            ((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageFormTypes"]
            );
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\r\n<br>\r\n\r\n");
            // The form-row div opened here wraps both the grid and the toast and is closed only
            // after the toast near the end of the method.
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "form-row");
            // Opens SfGrid<FormType> through the helper with positional pairs. FormTypes becomes
            // DataSource, the string "true" goes to ID, and the four booleans switch on
            // reordering, paging, filtering and sorting in that order. ToolbarItems fills the
            // toolbar, the lambda builds the events, settings and columns, and the final callback
            // stores the grid in FormTypeGrid. Values must follow the helper's parameter order
            // because nothing else ties them to attribute names.
            __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement.FormTypeManager.TypeInference.CreateSfGrid_0<FormType>(__builder, 9, 10, 
                                      FormTypes
            , 11, 
                                                 "true"
            , 12, 
                                         true
            , 13, 
                                                                           true
            , 14, 
                                                                                                           true
            , 15, 
                                                                                                                                     true
            , 16, 
                              ToolbarItems
            , 17, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // GridEvents connects grid actions to the page. OnActionBegin runs before an add,
                // edit, save or delete is carried out, and OnActionComplete runs after it.
                __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<FormType>>(18);
                // Creating the callback with this as receiver makes Blazor re-render the page once
                // the async handler finishes. Flags, text fields and toast values changed there
                // therefore show up without an explicit StateHasChanged.
                __builder2.AddComponentParameter(19, "OnActionBegin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<FormType>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<FormType>>(this, __e => ActionBeginHandlerAsync(__e))));
                __builder2.AddComponentParameter(20, "OnActionComplete", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<FormType>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<FormType>>(this, __e => ActionCompleteHandlerAsync(__e))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(21, "\r\n        ");
                // Sets menu-style filtering for the whole grid; each column below repeats the same
                // filter type in its own FilterSettings.
                __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(22);
                __builder2.AddComponentParameter(23, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterType>(Syncfusion.Blazor.Grids.FilterType.Menu));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(24, "\r\n        ");
                // Edits happen in a popup dialog. Adding, editing and deleting are all enabled, a
                // delete asks for confirmation first, and DialogParams supplies the dialog's
                // settings object.
                __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(25);
                __builder2.AddComponentParameter(26, "AllowAdding", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                               true
                ));
                __builder2.AddComponentParameter(27, "AllowEditing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                true
                ));
                __builder2.AddComponentParameter(28, "AllowDeleting", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                 true
                ));
                __builder2.AddComponentParameter(29, "Dialog", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.DialogSettings>(
                                             DialogParams
                ));
                __builder2.AddComponentParameter(30, "Mode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditMode>(
                                       Syncfusion.Blazor.Grids.EditMode.Dialog
                ));
                __builder2.AddComponentParameter(31, "ShowDeleteConfirmDialog", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                         true
                ));
                // The dialog caption is chosen each time the header renders: isAddOperation true
                // gives "GridAddDialogCaption", false gives "GridEditDialogCaption". The flag's
                // value at that moment decides the text, so it has to be set before the dialog
                // renders. The context argument is not read.
                __builder2.AddAttribute(32, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder3) => {
                        string buttonTitle = "";
                        if (!isAddOperation)
                        {
                            buttonTitle = ((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["GridEditDialogCaption"];
                        }
                        else
                        {
                            buttonTitle = ((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["GridAddDialogCaption"];
                        }

                    __builder3.OpenElement(33, "span");
                    __builder3.AddContent(34, 
                             buttonTitle
                    );
                    __builder3.CloseElement();
                }
                ));
                // The dialog body replaces the grid's default column editors. It does not read
                // context, the row being edited. Its inputs are bound to page fields instead, so
                // values move between a row and this form only through whatever code reads or
                // writes txtDisplayName and txtNamespace.
                __builder2.AddAttribute(35, "Template", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder3) => {
                    __builder3.OpenElement(36, "div");
                    // Caps the dialog body height at 1000px; !important lets this rule take
                    // precedence over grid or dialog styles on the same element.
                    __builder3.AddAttribute(37, "style", "max-height:1000px !important");
                    __builder3.OpenElement(38, "div");
                    __builder3.AddAttribute(39, "style", "border:1px solid; color: gray;padding:15px;");
                    __builder3.OpenElement(40, "div");
                    __builder3.AddAttribute(41, "id", "UI_Response_black");
                    __builder3.OpenElement(42, "b");
                    __builder3.AddContent(43, ((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageCustomGridEditorBaseDataTitle"]);
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(44, "<br>\r\n\r\n                                ");
                    __builder3.OpenElement(45, "div");
                    __builder3.OpenElement(46, "div");
                    // Display-name box. Value shows txtDisplayName, ValueChanged writes each new
                    // value back to the field, and ValueExpression names the field for validation
                    // messages. Together the three form the two-way binding; FloatLabelType.Always
                    // keeps the localized placeholder visible as a label above the text.
                    __builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(47);
                    __builder3.AddComponentParameter(48, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageDisplayName"]));
                    __builder3.AddComponentParameter(49, "FloatLabelType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Always));
                    __builder3.AddComponentParameter(50, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
                                                                                                              txtDisplayName
                    ));
                    // The inferred callback assigns the new string to txtDisplayName and, because
                    // this is its receiver, then re-renders the page so the header and other bound
                    // parts see the update.
                    __builder3.AddComponentParameter(51, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => txtDisplayName = __value, 
                                                                                                                                                                                                  txtDisplayName
                    ))));
                    __builder3.AddComponentParameter(52, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => 
                                                                                                                                                                                          txtDisplayName
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(53, "\r\n                                ");
                    __builder3.OpenElement(54, "div");
                    __builder3.OpenElement(55, "div");
                    // Namespace box, with the same three-part binding on txtNamespace and the
                    // localized "FormTypePageNameSpace" placeholder shown as a permanent label.
                    __builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(56);
                    __builder3.AddComponentParameter(57, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageNameSpace"]));
                    __builder3.AddComponentParameter(58, "FloatLabelType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Always));
                    __builder3.AddComponentParameter(59, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
                                                                                                              txtNamespace
                    ));
                    __builder3.AddComponentParameter(60, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => txtNamespace = __value, 
                                                                                                                                                                                                  txtNamespace
                    ))));
                    __builder3.AddComponentParameter(61, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => 
                                                                                                                                                                                          txtNamespace
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(62, "\r\n                            <br>\r\n                            ");
                    __builder3.OpenElement(63, "div");
                    __builder3.OpenElement(64, "div");
                    __builder3.AddAttribute(65, "style", "border:1px solid; color: gray;padding:15px;padding-bottom:30px;");
                    // Hosts FormtypeEditorComponent in its own bordered box with extra bottom
                    // padding. No parameters are passed, so page code reaches it only through the
                    // captured reference.
                    __builder3.OpenComponent<FormtypeEditorComponent>(66);
                    // The capture assigns FormtypeEditorComponentRef when this component instance
                    // is rendered. The reference is null until the dialog body has rendered once,
                    // and it points to the new instance whenever the template re-creates the
                    // component.
                    __builder3.AddComponentReferenceCapture(67, 
                                                                          __value => FormtypeEditorComponentRef = (FormtypeEditorComponent)__value
                    );
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(68, "\r\n\r\n        ");
                __builder2.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(69);
                __builder2.AddAttribute(70, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // ID column for FormTypeId. IsPrimaryKey lets the grid identify the row for
                    // edit and delete, IsIdentity marks the value as generated so the grid does
                    // not offer it for editing, and Visible false hides it. Field strings must
                    // match FormType property names exactly; after a property rename this still
                    // compiles but the column no longer binds.
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(71);
                    __builder3.AddComponentParameter(72, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FormTypeId"));
                    __builder3.AddComponentParameter(73, "HeaderText", "ID");
                    __builder3.AddComponentParameter(74, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Left));
                    __builder3.AddComponentParameter(75, "IsPrimaryKey", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                       true
                    ));
                    __builder3.AddComponentParameter(76, "IsIdentity", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                     true
                    ));
                    __builder3.AddComponentParameter(77, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                     false
                    ));
                    __builder3.AddComponentParameter(78, "Width", "200");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(79, "\r\n            ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(80);
                    // Display-name column with a localized header, width 200, a Required
                    // validation rule for grid edit validation, and a menu filter.
                    __builder3.AddComponentParameter(81, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FormTypeDisplayname"));
                    __builder3.AddComponentParameter(82, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageDisplayName"]));
                    __builder3.AddComponentParameter(83, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Left));
                    __builder3.AddComponentParameter(84, "Width", "200");
                    __builder3.AddComponentParameter(85, "ValidationRules", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ValidationRules>(
                                                               new Syncfusion.Blazor.Grids.ValidationRules() { Required = true }
                    ));
                    __builder3.AddComponentParameter(86, "FilterSettings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
                                                         new Syncfusion.Blazor.Grids.FilterSettings() { Type = Syncfusion.Blazor.Grids.FilterType.Menu }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(87, "\r\n            ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(88);
                    // Namespace column, set up the same way as the display-name column: width 200,
                    // Required rule and menu filter.
                    __builder3.AddComponentParameter(89, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FormTypeNamespace"));
                    __builder3.AddComponentParameter(90, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageNameSpace"]));
                    __builder3.AddComponentParameter(91, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Left));
                    __builder3.AddComponentParameter(92, "Width", "200");
                    __builder3.AddComponentParameter(93, "ValidationRules", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ValidationRules>(
                                                                 new Syncfusion.Blazor.Grids.ValidationRules() { Required = true }
                    ));
                    __builder3.AddComponentParameter(94, "FilterSettings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
                                                         new Syncfusion.Blazor.Grids.FilterSettings() { Type = Syncfusion.Blazor.Grids.FilterType.Menu }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(95, "\r\n            ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(96);
                    // Description column, wider at 300 but otherwise matching the two text columns
                    // before it, including the Required rule.
                    __builder3.AddComponentParameter(97, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FormTypeDescription"));
                    __builder3.AddComponentParameter(98, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageDescription"]));
                    __builder3.AddComponentParameter(99, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Left));
                    __builder3.AddComponentParameter(100, "Width", "300");
                    __builder3.AddComponentParameter(101, "ValidationRules", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.ValidationRules>(
                                                               new Syncfusion.Blazor.Grids.ValidationRules() { Required = true }
                    ));
                    __builder3.AddComponentParameter(102, "FilterSettings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
                                                         new Syncfusion.Blazor.Grids.FilterSettings() { Type = Syncfusion.Blazor.Grids.FilterType.Menu }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(103, "\r\n            ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(104);
                    // SignaturesRequired column: right-aligned and narrow at width 50, with a menu
                    // filter. Unlike the three text columns, it has no validation rule.
                    __builder3.AddComponentParameter(105, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("SignaturesRequired"));
                    __builder3.AddComponentParameter(106, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["FormTypePageSignature"]));
                    __builder3.AddComponentParameter(107, "TextAlign", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(Syncfusion.Blazor.Grids.TextAlign.Right));
                    __builder3.AddComponentParameter(108, "Width", "50");
                    __builder3.AddComponentParameter(109, "FilterSettings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
                                                         new Syncfusion.Blazor.Grids.FilterSettings() { Type = Syncfusion.Blazor.Grids.FilterType.Menu }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ), 110, (__value) => {
                // Stores the grid instance for page code that needs to act on the grid directly.
                // It is null until the grid has rendered for the first time.
                FormTypeGrid = __value;
            }
            );
            __builder.AddMarkupContent(111, "\r\n\r\n    ");
            // The toast takes its title, content and CSS class from ToastTitle, ToastContent and
            // ToastCssClass at render time. Changing those fields and re-rendering updates the
            // toast's parameters, and showing it goes through ToastObj.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(112);
            __builder.AddComponentParameter(113, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
                                         ToastTitle
            ));
            __builder.AddComponentParameter(114, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
                                           ToastContent
            ));
            __builder.AddComponentParameter(115, "ShowCloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
                                                        true
            ));
            __builder.AddComponentParameter(116, "CssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
                                         ToastCssClass
            ));
            // Anchors the toast to the top-right corner; X and Y are passed as strings.
            __builder.AddAttribute(117, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(118);
                __builder2.AddComponentParameter(119, "X", "Right");
                __builder2.AddComponentParameter(120, "Y", "Top");
                __builder2.CloseComponent();
            }
            ));
            // Stores the SfToast instance in ToastObj; it stays null until this part of the page
            // has rendered.
            __builder.AddComponentReferenceCapture(121, (__value) => {
                ToastObj = (Syncfusion.Blazor.Notifications.SfToast)__value;
            }
            );
            __builder.CloseComponent();
            // Closes the form-row div opened before the grid, which places the toast inside it.
            __builder.CloseElement();
            __builder.AddMarkupContent(122, "\r\n\r\n\r\n");
            // Page-local styles: compact, single-line, ellipsized cells for tables with class
            // detailtable, replacement glyphs for two grid arrow icon classes, and a light blue
            // background for toolbar buttons. The whole block is one C# string, so the CSS
            // backslashes appear doubled here.
            __builder.AddMarkupContent(123, "<style type=\"text/css\" class=\"cssStyles\">\r\n    .detailtable td {\r\n        font-size: 13px;\r\n        padding: 4px;\r\n        max-width: 0;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        white-space: nowrap;\r\n    }\r\n\r\n    .e-grid .e-icon-grightarrow::before {\r\n        content: \"\\e7a9\";\r\n    }\r\n\r\n    .e-grid .e-icon-gdownarrow::before {\r\n        content: \"\\e7fe\";\r\n    }\r\n\r\n    .e-toolbar-item .e-tbar-btn {\r\n        background-color: lightblue;\r\n    }\r\n</style>");
        }
    }
}
namespace __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement.FormTypeManager
{
    #pragma warning disable 1591
    /// <summary>
    /// Static helper limited to this file by the file modifier. It opens a generic
    /// SfGrid&lt;TValue&gt;, so the grid's item type follows the element type of the data passed
    /// in. Its namespace is nested under the page's name, which keeps it apart from helpers
    /// elsewhere.
    /// </summary>
    file static class TypeInference
    {
        /// <summary>
        /// Takes the builder and the grid's own sequence number, then a sequence number and a value
        /// for each attribute in fixed order. The caller's literals 9 to 17 and 110 land on these
        /// parameters one by one.
        /// </summary>
        public static void CreateSfGrid_0<TValue>(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TValue> __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::System.Boolean __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, global::System.Collections.Generic.List<global::System.Object> __arg6, int __seq7, global::Microsoft.AspNetCore.Components.RenderFragment __arg7, int __seq8, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<TValue>> __arg8)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<TValue>>(seq);
        // DataSource receives the enumerable as passed, and the grid reads its rows from it.
        __builder.AddAttribute(__seq0, "DataSource", __arg0);
        __builder.AddAttribute(__seq1, "ID", __arg1);
        __builder.AddAttribute(__seq2, "AllowReordering", __arg2);
        __builder.AddAttribute(__seq3, "AllowPaging", __arg3);
        __builder.AddAttribute(__seq4, "AllowFiltering", __arg4);
        __builder.AddAttribute(__seq5, "AllowSorting", __arg5);
        // ToolbarItems is a List<object> here, so the caller can mix item kinds in one list.
        __builder.AddAttribute(__seq6, "ToolbarItems", __arg6);
        __builder.AddAttribute(__seq7, "ChildContent", __arg7);
        // The capture casts the raw component to SfGrid<TValue> and passes it to the caller's
        // callback, which on this page stores it in FormTypeGrid. The cast cannot fail because
        // this frame always opens SfGrid<TValue>.
        __builder.AddComponentReferenceCapture(__seq8, (__value) => __arg8((global::Syncfusion.Blazor.Grids.SfGrid<TValue>)__value));
        __builder.CloseComponent();
        }
    }
    #pragma warning restore 1591
}
