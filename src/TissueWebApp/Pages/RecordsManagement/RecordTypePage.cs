/*
 * Renders the record-type management page: a page title, a localized heading, a Syncfusion data
 * grid of RecordType rows with dialog-based add, edit and delete, a toast notifier, an error
 * message line and a block of page-wide CSS. The grid's data, toolbar items, dialog settings,
 * toast fields and edit-dialog fields all come from RecordTypeBase, which this class extends. Grid
 * action events are routed back into that base through ActionBeginHandlerAsync and
 * ActionCompleteHandlerAsync. The edit dialog binds its inputs two-way to page fields instead of
 * to the grid row, so those fields are the state the handlers and the dialog share. After
 * rendering, references to the grid, the custom grid editor and the toast are captured into base
 * members so other code can drive them.
 */
#nullable disable
#pragma warning disable 1591

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    using System;
    using TissueServerDataAccess.Models;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Localization;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Spinner;
    using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;

    /// <summary>
    /// The page is reached at the relative route /recordtype; this class declares no other route,
    /// and no route parameters are read here.
    /// </summary>
    [Route("/recordtype")]
    public class RecordTypePage : RecordTypeBase
    {
        /// <summary>
        /// Runs on every render and rebuilds the whole tree. Each sequence number is a fixed
        /// literal tied to its place in this method, and the diffing step uses it to match frames
        /// between renders. When this method is edited, the numbers must stay constant per call
        /// site, unique and increasing in source order, and every Open call must be closed in
        /// reverse nesting order, or the diff and the tree break.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // PageTitle sets the browser document title from its child content, and it only takes
            // effect when the app hosts a HeadOutlet.
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Web.PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The title is a fixed literal and is not passed through the localizer, unlike the
                // heading below.
                __builder2.AddContent(2, "Zalreto Spectrum");
            }
            ));
            __builder.CloseComponent();
            // Markup content is inserted as raw HTML without escaping, so only constant markup
            // such as these line breaks belongs in AddMarkupContent calls.
            __builder.AddMarkupContent(3, "\r\n\r\n");
            __builder.OpenElement(4, "h3");
            // The heading text is looked up by key through the injected localizer, and the cast
            // selects the non-generic indexer. The LocalizedString it returns is rendered through
            // its string value. With the default resource-based localizer, a missing key yields
            // the key name itself instead of an error.
            __builder.AddContent(5, ((IStringLocalizer)@StrRec)["RecordTypePageRecordType"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\r\n<br>\r\n\r\n");
            __builder.OpenElement(7, "div");
            // This outer box holds the grid, the toast and the error line. It stays open until
            // after the error message div near the end of the method, so all three share its 95%
            // width and height.
            __builder.AddAttribute(8, "style", "width:95% !important;height:95% !important;");
            __builder.OpenElement(9, "div");
            // The full-width Bootstrap column and the content-wrapper box enclose only the grid;
            // both close right after the grid call.
            __builder.AddAttribute(10, "class", "col-lg-12 control-section");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "content-wrapper");
            // The SfGrid is created through a type-inference helper, so the grid's item type is
            // inferred from RecordTypes. The helper's arguments come in pairs of a sequence number
            // and a parameter value, given in order. The data source is RecordTypes, the values at
            // 15 through 19 are fixed flags, ToolbarItems comes at 20, the child content at 21,
            // and the element-reference action at 132.
            __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement.RecordTypePage.TypeInference.CreateSfGrid_0(__builder, 13, 14, 
#nullable restore
#line 57 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      RecordTypes

#line default
#line hidden
#nullable disable
            , 15, 
#nullable restore
#line 58 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      "true"

#line default
#line hidden
#nullable disable
            , 16, 
#nullable restore
#line 59 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      true

#line default
#line hidden
#nullable disable
            , 17, 
#nullable restore
#line 60 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      true

#line default
#line hidden
#nullable disable
            , 18, 
#nullable restore
#line 61 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      true

#line default
#line hidden
#nullable disable
            , 19, 
#nullable restore
#line 62 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      true

#line default
#line hidden
#nullable disable
            , 20, 
#nullable restore
#line 64 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                         ToolbarItems

#line default
#line hidden
#nullable disable
            , 21, (__builder2) => {
                // GridEvents attaches the grid's lifecycle callbacks. Each callback is created
                // with this page as its receiver, so when the handler's task completes, the page
                // re-renders on its own and no explicit StateHasChanged call is needed.
                // OnActionBegin fires before the grid carries out an action such as starting an
                // edit, saving or deleting. The handler gets the ActionEventArgs and can read the
                // request type or cancel the action through it.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.RecordType>>(22);
                __builder2.AddComponentParameter(23, "OnActionBegin", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.RecordType>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.RecordType>>(this, 
#nullable restore
#line 65 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                                              (ActionEventArgs<RecordType> args) => ActionBeginHandlerAsync(args)

#line default
#line hidden
#nullable disable
                )));
                // OnActionComplete fires after the grid has finished an action, for example after
                // a save has been applied to the grid's data. Its handler re-renders the page on
                // completion in the same way.
                __builder2.AddComponentParameter(24, "OnActionComplete", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Grids.ActionEventArgs<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.RecordType>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.RecordType>>(this, 
#nullable restore
#line 66 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                                                (ActionEventArgs<RecordType> args) => ActionCompleteHandlerAsync(args)

#line default
#line hidden
#nullable disable
                )));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(25, "\r\n                ");
                // The Menu filter type gives each column header a filter popup instead of a filter
                // bar row. The columns below repeat the same setting one by one.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridFilterSettings>(26);
                __builder2.AddComponentParameter(27, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterType>(
#nullable restore
#line 67 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                               Syncfusion.Blazor.Grids.FilterType.Menu

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\r\n                ");
                // All three edit operations are enabled, and Dialog mode makes both adding and
                // editing open a modal form, which commits only when it is saved. Deleting first
                // shows the grid's built-in confirmation dialog, so the delete action reaches the
                // event handlers only after the user confirms.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEditSettings>(29);
                __builder2.AddComponentParameter(30, "AllowAdding", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 68 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                     true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(31, "AllowEditing", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 69 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(32, "AllowDeleting", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 70 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(33, "Mode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.EditMode>(
#nullable restore
#line 71 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                              Syncfusion.Blazor.Grids.EditMode.Dialog

#line default
#line hidden
#nullable disable
                ));
                // DialogParams holds the grid edit dialog's settings and is supplied by the base
                // class; it is read again on each render.
                __builder2.AddComponentParameter(34, "Dialog", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.DialogSettings>(
#nullable restore
#line 72 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                 DialogParams

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(35, "ShowDeleteConfirmDialog", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 73 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                            true

#line default
#line hidden
#nullable disable
                ));
                // The dialog caption is chosen each time the header renders. When isAddOperation
                // is true, the text for the key GridAddDialogCaption is shown; when it is false,
                // the key is GridEditDialogCaption. The template's context is never read, so the
                // caption depends only on that field, which must hold the right value before the
                // dialog opens.
                __builder2.AddAttribute(36, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<dynamic>)((context) => (__builder3) => {
                    __builder3.OpenElement(37, "span");
                    __builder3.AddContent(38, 
#nullable restore
#line 77 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                     (isAddOperation) ? (string)StrRec["GridAddDialogCaption"]:(string)StrRec["GridEditDialogCaption"]

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseElement();
                }
                ));
                // This template replaces the grid's default generated editors for the dialog body.
                // The context, which is the row being added or edited, is not read anywhere in it.
                // Every input binds to page fields instead, so what the dialog shows and what it
                // collects passes through RecordTypeName, RecordTypeLongName and isActive, and not
                // through the row object.
                __builder2.AddAttribute(39, "Template", (global::Microsoft.AspNetCore.Components.RenderFragment<dynamic>)((context) => (__builder3) => {
                    __builder3.OpenElement(40, "div");
                    // The dialog content is capped at 1000 pixels in height. The first bordered
                    // box below holds the base-data inputs, and the second holds the custom grid
                    // editor.
                    __builder3.AddAttribute(41, "style", "max-height:1000px !important");
                    __builder3.OpenElement(42, "div");
                    __builder3.AddAttribute(43, "style", "border:1px solid; color: gray;padding:15px;");
                    __builder3.OpenElement(44, "div");
                    __builder3.AddAttribute(45, "style", "color:black");
                    __builder3.OpenElement(46, "b");
                    // The section title is localized through the same key-based lookup as the page
                    // heading.
                    __builder3.AddContent(47, ((IStringLocalizer)@StrRec)["RecordTypeCustomGridEditorBaseDataTitle"]);
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(48, "<br>\r\n\r\n                                ");
                    __builder3.OpenElement(49, "div");
                    __builder3.OpenElement(50, "div");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(51);
                    // The placeholder reuses the localized short-name key that the short-name
                    // column header also uses, so the dialog label and the column header always
                    // show the same text. FloatLabelType.Always keeps the label floated above the
                    // box even when the value is empty.
                    __builder3.AddComponentParameter(52, "Placeholder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 86 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      (string)StrRec["RecordTypePageShortName"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(53, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(
#nullable restore
#line 86 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                        FloatLabelType.Always

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(54, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 86 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                                            RecordTypeName

#line default
#line hidden
#nullable disable
                    ));
                    // Together, Value, ValueChanged and ValueExpression make a two-way binding.
                    // When the text box reports a change, the callback writes the new text into
                    // RecordTypeName, and because this page is the receiver, the page then
                    // re-renders.
                    __builder3.AddComponentParameter(55, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => RecordTypeName = __value, 
#nullable restore
#line 86 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                                                                                                                                RecordTypeName

#line default
#line hidden
#nullable disable
                    ))));
                    // ValueExpression names the bound field so an enclosing EditContext can
                    // identify it for validation messages. It is not used to read or write the
                    // value.
                    __builder3.AddComponentParameter(56, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => RecordTypeName));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(57, "\r\n                                ");
                    __builder3.OpenElement(58, "div");
                    __builder3.OpenElement(59, "div");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(60);
                    // The long-name text box follows the same two-way binding pattern as the
                    // short-name box, but reads and writes RecordTypeLongName and uses the
                    // long-name key for its placeholder.
                    __builder3.AddComponentParameter(61, "Placeholder", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 90 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                      (string)StrRec["RecordTypePageLongName"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(62, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(
#nullable restore
#line 90 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                        FloatLabelType.Always

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(63, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 90 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                                                RecordTypeLongName

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(64, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => RecordTypeLongName = __value, 
#nullable restore
#line 90 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                                                                                                                                    RecordTypeLongName

#line default
#line hidden
#nullable disable
                    ))));
                    __builder3.AddComponentParameter(65, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => RecordTypeLongName));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(66, "\r\n                                ");
                    __builder3.OpenElement(67, "div");
                    __builder3.OpenElement(68, "div");
                    // The checkbox is bound two-way to isActive through the Checked,
                    // CheckedChanged and CheckedExpression triple. Its label reuses the key of the
                    // Active column header.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(69);
                    __builder3.AddComponentParameter(70, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 97 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                  (string)StrRec["RecordTypePageActive"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(71, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 97 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                 isActive

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(72, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => isActive = __value, 
#nullable restore
#line 97 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                                                                                           isActive

#line default
#line hidden
#nullable disable
                    ))));
                    __builder3.AddComponentParameter(73, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<bool>>>(() => isActive));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    // These three closes end the two inner wrappers around the checkbox and then
                    // the first bordered base-data box. The outer template div stays open for the
                    // editor section.
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(74, "\r\n                            <br>\r\n                            ");
                    __builder3.OpenElement(75, "div");
                    __builder3.OpenElement(76, "div");
                    __builder3.AddAttribute(77, "style", "border:1px solid; color: gray;padding:15px;padding-bottom:30px;");
                    // The custom grid editor sits in its own bordered box with extra bottom
                    // padding. No parameters are passed to it here, so any data exchange with it
                    // goes through the captured reference.
                    __builder3.OpenComponent<CustomGridEditorComponent>(78);
                    __builder3.AddComponentReferenceCapture(79, (__value) => {
#nullable restore
#line 101 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                                            // The reference is assigned after the component
                                                            // instance has rendered, and it is reassigned
                                                            // whenever the dialog template creates a new
                                                            // instance. Until the dialog has rendered at least
                                                            // once, this code has not set
                                                            // CustomGridEditorComponentRef.
                                                            CustomGridEditorComponentRef = (CustomGridEditorComponent)__value;

#line default
#line hidden
#nullable disable
                    }
                    );
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    // This close ends the outer dialog-body div opened at the start of the
                    // template.
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(80, "\r\n\r\n                ");
                // The column fields are written with nameof against RecordType, so renaming a
                // model property changes the grid field name with it, and a property that no
                // longer exists fails to compile.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(81);
                __builder2.AddAttribute(82, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // IsPrimaryKey marks RecordTypeId as the value the grid uses to identify a row
                    // when it edits or deletes. The column stays in the column set even though it
                    // is hidden, because editing needs it. Its width is given as the string "200".
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(83);
                    __builder3.AddComponentParameter(84, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 107 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.RecordTypeId)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(85, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(
#nullable restore
#line 108 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       TextAlign.Right

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(86, "IsPrimaryKey", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 109 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                         true

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(87, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 110 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                     false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(88, "Width", 
#nullable restore
#line 111 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                "200"

#line default
#line hidden
#nullable disable
                    );
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(89, "\r\n                    ");
                    // The GUID and variation columns are declared but hidden, so their values are
                    // part of the grid's column model without being shown. Each keeps a Menu
                    // filter setting like the visible columns.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(90);
                    __builder3.AddComponentParameter(91, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 112 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.RecordTypeGuid)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(92, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 113 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                     false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(93, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 114 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(94, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(95);
                    __builder3.AddComponentParameter(96, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 115 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.RecordTypeVariationId)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(97, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 116 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                     false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(98, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 117 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(99, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(100);
                    __builder3.AddComponentParameter(101, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 118 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.RecordTypeVariationGuid)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(102, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 119 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                     false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(103, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 120 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(104, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(105);
                    // The short-name column header uses the same localized key as the dialog
                    // placeholder. Like the other visible columns, it is right-aligned with a menu
                    // filter, and its width is 150.
                    __builder3.AddComponentParameter(106, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 121 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.RecordTypeShortName)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(107, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 122 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                    (string)StrRec["RecordTypePageShortName"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(108, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(
#nullable restore
#line 123 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       TextAlign.Right

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(109, "Width", 
#nullable restore
#line 124 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                "150"

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(110, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 125 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(111, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(112);
                    // The long-name column matches the short-name column in alignment, filter type
                    // and its width of 150.
                    __builder3.AddComponentParameter(113, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 126 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.RecordTypeLongName)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(114, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 127 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                    (string)StrRec["RecordTypePageLongName"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(115, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(
#nullable restore
#line 128 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       TextAlign.Right

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(116, "Width", 
#nullable restore
#line 129 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                "150"

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(117, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 130 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(118, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(119);
                    // The IsActive column uses the localized Active label and is the narrowest
                    // visible column, at 100.
                    __builder3.AddComponentParameter(120, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 131 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.IsActive)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(121, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 132 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                    (string)StrRec["RecordTypePageActive"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(122, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(
#nullable restore
#line 133 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       TextAlign.Right

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(123, "Width", 
#nullable restore
#line 134 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                "100"

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(124, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 135 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(125, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(126);
                    // The CustomGridLayout column is the widest, at 400, and is shown as a plain
                    // right-aligned column with a menu filter. It has no custom template here.
                    __builder3.AddComponentParameter(127, "Field", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 136 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                nameof(RecordType.CustomGridLayout)

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(128, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 137 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                    (string)StrRec["RecordTypePageLayout"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(129, "TextAlign", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.TextAlign>(
#nullable restore
#line 138 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       TextAlign.Right

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(130, "Width", 
#nullable restore
#line 139 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                "400"

#line default
#line hidden
#nullable disable
                    );
                    __builder3.AddComponentParameter(131, "FilterSettings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Grids.FilterSettings>(
#nullable restore
#line 140 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                       new FilterSettings() { Type = FilterType.Menu }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                }
                ));
                // This closes GridColumns. The helper call's trailing action then receives the
                // grid instance after render and stores it in RecordTypeGrid, so base-class code
                // can call grid methods such as refreshing it.
                __builder2.CloseComponent();
            }
            , 132, new Action<global::Syncfusion.Blazor.Grids.SfGrid<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.RecordType>>((__value) => RecordTypeGrid = __value)
            );
            // These closes end the content-wrapper and control-section divs, so the toast and the
            // error line sit directly inside the outer 95% box.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(133, "\r\n\r\n    ");
            // The toast reads its title, content and CSS class from base fields on every render,
            // so code that changes ToastTitle, ToastContent or ToastCssClass before showing it
            // changes what appears. A close button lets the user dismiss it.
            __builder.OpenComponent<global::Syncfusion.Blazor.Notifications.SfToast>(134);
            __builder.AddComponentParameter(135, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 151 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
             ToastTitle

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(136, "Content", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 152 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
               ToastContent

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(137, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(
#nullable restore
#line 153 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                        true

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(138, "CssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(
#nullable restore
#line 154 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                       ToastCssClass

#line default
#line hidden
#nullable disable
            ));
            __builder.AddAttribute(139, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The toast is fixed to the top-right corner of the viewport.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Notifications.ToastPosition>(140);
                __builder2.AddComponentParameter(141, "X", "Right");
                __builder2.AddComponentParameter(142, "Y", "Top");
                __builder2.CloseComponent();
            }
            ));
            __builder.AddComponentReferenceCapture(143, (__value) => {
#nullable restore
#line 149 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                     // The captured SfToast instance is stored in ToastObj so code outside the
                     // markup can show or hide notifications through its methods.
                     ToastObj = (Syncfusion.Blazor.Notifications.SfToast)__value;

#line default
#line hidden
#nullable disable
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(144, "\r\n    <br>\r\n    ");
            __builder.OpenElement(145, "div");
            __builder.AddAttribute(146, "class", "UI_Response");
            // ErrResponseMessage is added as text, not markup, so any HTML inside it is escaped. A
            // null value renders nothing.
            __builder.AddContent(147, 
#nullable restore
#line 156 "C:\Projects\TissueRepositoryII\TissueWebApp\Pages\RecordsManagement\RecordTypePage.razor"
                                 ErrResponseMessage

#line default
#line hidden
#nullable disable
            );
            __builder.CloseElement();
            // This is the last close, and it ends the outer 95% box opened before the grid.
            __builder.CloseElement();
            __builder.AddMarkupContent(148, "\r\n\r\n\r\n");
            // The style block is emitted as raw markup and is not scoped, so while the page is
            // mounted its rules apply to matching elements anywhere in the document. In
            // .detailtable cells, max-width 0 combined with nowrap and ellipsis makes each cell
            // take its width from the table layout and cut long text instead of widening the
            // table. The grid's expand and collapse arrow icons are given other glyphs from the
            // icon font, and toolbar buttons get a light blue background.
            __builder.AddMarkupContent(149, "<style type=\"text/css\" class=\"cssStyles\">\r\n    .detailtable td {\r\n        font-size: 13px;\r\n        padding: 4px;\r\n        max-width: 0;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        white-space: nowrap;\r\n    }\r\n\r\n    .e-grid .e-icon-grightarrow::before {\r\n        content: \"\\e7a9\";\r\n    }\r\n\r\n    .e-grid .e-icon-gdownarrow::before {\r\n        content: \"\\e7fe\";\r\n    }\r\n\r\n    .e-toolbar-item .e-tbar-btn {\r\n        background-color: lightblue;\r\n    }\r\n</style>");
        }
        #pragma warning restore 1998

        /// <summary>
        /// The localizer is filled by dependency injection after construction and before
        /// OnInitialized runs, so it cannot be used from a constructor. Every visible label on this
        /// page is looked up through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private IStringLocalizer<StringResources> StrRec { get; set; }
        /// <summary>
        /// NavigationManager is injected the same way as the localizer.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager Navigation { get; set; }
    }
}
#pragma warning restore 1591
