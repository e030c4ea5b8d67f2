/*
 * Renders a supply catalog editing panel in one of three layouts, chosen by inherited boolean
 * flags: a company-type selector, a company editor with name and type, and a supply-type name
 * editor. Until supplydata is set it shows only a loading line. Every other branch reads
 * supplydata's fields and two-way binds inputs to them or to selectedCompanyTypeId. Save and back
 * buttons are wired to inherited async handlers. The three flags are tested independently, so any
 * that are true at once render their blocks one after another, each ending with the same
 * UI_Response and UI_ErrorResponse message areas.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using static PelleNia.Tissue.TissueServer.TissueWebApp.Service.States;
using Microsoft.Extensions.Primitives;
using System.Threading.Tasks;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    /// <summary>
    /// Holds only the render logic and the injected services. The fields, mode flags, messages and
    /// click handlers it reads (supplydata, selectedCompanyTypeId, isViewMode, UI_Response,
    /// saveCompany and the rest) are inherited from SupplyCatalogMenuComponentBase, since this
    /// class declares none of them.
    /// </summary>
    public class SupplyCatalogMenuComponent : SupplyCatalogMenuComponentBase
    {
        /// <summary>
        /// Runs on every render, and the tree's shape follows the current values of supplydata and
        /// the three mode flags. The integer first argument of each builder call is a sequence
        /// number that Blazor's diffing uses to match nodes between renders. Each one must stay a
        /// fixed literal, unique and increasing in source order, so new elements need new literals
        /// rather than numbers computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // This guard has to come first because every later branch dereferences supplydata
            // through CompanyTypeItems, sCompanyName or sSupplyTypeDisplayName. While it is null
            // the mode flags are not consulted at all, so no form appears even if a flag is
            // already true.
            if (supplydata == null)
            {
                // Fixed placeholder markup, replaced by the form branches on the first render
                // after supplydata is assigned.
                __builder.AddMarkupContent(0, "<p><em>Lade Daten ...</em></p>");
            }
            else
            {
                // View mode shows only the company-type selector and the message lines. It is the
                // only branch whose dropdown wires OnOpen and ValueChange events, so opencomptype
                // and OnCompanyTypeValueChange run only from here.
                if (isViewMode)
                {
                    __builder.OpenElement(1, "div");
                    // The grid declares three auto columns, but only one child div (label plus
                    // dropdown) is opened inside it before the grid closes. So the selector fills
                    // the first cell and the two message divs render after the grid, not inside
                    // it.
                    __builder.AddAttribute(2, "style", "display: grid; grid-template-columns: repeat(3, auto); gap: 16px; align-items: center;");
                    __builder.OpenElement(3, "div");
                    __builder.OpenElement(4, "label");
                    __builder.AddAttribute(5, "for", "DDLCompanyDropdown");
                    __builder.AddAttribute(6, "class", "example-lable");
                    __builder.AddContent(7, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["SuppliesPageSource"]);
                    __builder.AddContent(8, ":");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(9, "\r\n                ");
                    // Dropdown keyed by int whose items are the DDLCompanyTypeItem objects in
                    // supplydata.CompanyTypeItems.
                    __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, DDLCompanyTypeItem>>(10);
                    __builder.AddComponentParameter(11, "ID", "CompanyTypeList");
                    __builder.AddComponentParameter(12, "Enabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder.AddComponentParameter(13, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["SuppliesPageSource"]));
                    __builder.AddComponentParameter(14, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<DDLCompanyTypeItem>>((IEnumerable<DDLCompanyTypeItem>)supplydata.CompanyTypeItems));
                    __builder.AddComponentParameter(15, "Width", "210px");
                    // Value, ValueChanged and ValueExpression together form a two-way binding on
                    // selectedCompanyTypeId. The dropdown shows the current id, and on change the
                    // inferred callback writes the new id back to the field; because the
                    // callback's receiver is this, the component then re-renders. For example,
                    // choosing the item whose type is 3 sets selectedCompanyTypeId to 3, and the
                    // next render passes 3 back as Value.
                    __builder.AddComponentParameter(16, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(selectedCompanyTypeId));
                    __builder.AddComponentParameter(17, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>((object)this, __value => selectedCompanyTypeId = __value, selectedCompanyTypeId))));
                    __builder.AddComponentParameter(18, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<int>>>((Expression<Func<int>>)(() => selectedCompanyTypeId)));
                    __builder.AddAttribute(19, "ChildContent", (RenderFragment)(__builder2 =>
                    {
                        // Field settings map item properties: displayText supplies the visible
                        // label and type supplies the int value. That makes an item's type the
                        // number compared with, and written into, selectedCompanyTypeId.
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(20);
                        __builder2.AddComponentParameter(21, "Text", "displayText");
                        __builder2.AddComponentParameter(22, "Value", "type");
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(23, "\r\n                    ");
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int, DDLCompanyTypeItem>>(24);
                        // OnOpen calls opencomptype when the popup opens, and ValueChange calls
                        // OnCompanyTypeValueChange after a selection. Both are synchronous Action
                        // handlers wrapped in callbacks whose receiver is this component, so a
                        // re-render follows each call.
                        __builder2.AddComponentParameter(25, "OnOpen", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs>((object)this, new Action<Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs>(opencomptype))));
                        __builder2.AddComponentParameter(26, "ValueChange", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem>>((object)this, new Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, DDLCompanyTypeItem>>(OnCompanyTypeValueChange))));
                        __builder2.CloseComponent();
                    }));
                    // Stores the live dropdown instance in DDLCompanyTypes once it is rendered, so
                    // inherited code can call into the component. The company edit branch captures
                    // into the same field, so when only one branch renders, the field refers to
                    // that branch's dropdown.
                    __builder.AddComponentReferenceCapture(27, __value => DDLCompanyTypes = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, DDLCompanyTypeItem>)__value);
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(28, "\r\n        ");
                    __builder.OpenElement(29, "div");
                    // General message line; whatever value UI_Response holds is shown here on each
                    // render.
                    __builder.AddContent(30, UI_Response);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(31, "\r\n        ");
                    __builder.OpenElement(32, "div");
                    // The error message div carries the UI_Response CSS class, while the plain
                    // response div above has no class. The same pair is repeated in all three
                    // branches, so each form shows both message areas under its controls.
                    __builder.AddAttribute(33, "class", "UI_Response");
                    __builder.AddContent(34, UI_ErrorResponse);
                    __builder.CloseElement();
                }
                // Company edit branch: a name text box and a type dropdown, followed by save and
                // back buttons, all inside one bordered outer div.
                if (isEditCompoanyMode)
                {

                    __builder.OpenElement(35, "div");
                    __builder.AddAttribute(36, "style", "border-color:gray;border:thin;height:90%; width:90%;display:inline-block;");
                    __builder.OpenElement(37, "div");
                    __builder.AddAttribute(38, "id", "CompanyTypeDropdownedit");
                    __builder.AddAttribute(39, "style", "visibility:visible;display:inline-block;");
                    __builder.OpenElement(40, "label");
                    __builder.AddAttribute(41, "for", "tbCompanyName");
                    __builder.AddAttribute(42, "class", "example-lable");
                    __builder.AddContent(43, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["SuppliesPageManufacturer"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(44, "\r\n                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(45);
                    __builder.AddComponentParameter(46, "ID", "tbCompanyName");
                    __builder.AddComponentParameter(47, "Placeholder", "Wert");
                    __builder.AddComponentParameter(48, "FloatLabelType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Never));
                    // Binds straight to supplydata.sCompanyName, so each change from the text box
                    // is written onto the loaded object itself, not onto a separate field of this
                    // component.
                    __builder.AddComponentParameter(49, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(supplydata.sCompanyName));
                    __builder.AddComponentParameter(50, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => supplydata.sCompanyName = __value, supplydata.sCompanyName))));
                    __builder.AddComponentParameter(51, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => supplydata.sCompanyName)));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(52, "\r\n            ");
                    __builder.OpenElement(53, "div");
                    __builder.AddAttribute(54, "id", "CompanyDropdownedit");
                    __builder.AddAttribute(55, "style", "visibility:visible;margin:30px;display:inline-block;");
                    __builder.OpenElement(56, "label");
                    __builder.AddAttribute(57, "for", "DDLCompanyTypeDropdown");
                    __builder.AddAttribute(58, "class", "example-lable");
                    __builder.AddContent(59, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["SuppliesPageSource"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(60, "\r\n                ");
                    // Same two-way binding to selectedCompanyTypeId as in view mode, but its child
                    // content has no events component. Picking a type here only updates the id and
                    // never calls opencomptype or OnCompanyTypeValueChange.
                    __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, DDLCompanyTypeItem>>(61);
                    __builder.AddComponentParameter(62, "ID", "CompanyTypeList");
                    __builder.AddComponentParameter(63, "Enabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder.AddComponentParameter(64, "FloatLabelType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Never));
                    __builder.AddComponentParameter(65, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["SuppliesPageSource"]));
                    __builder.AddComponentParameter(66, "DataSource", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<DDLCompanyTypeItem>>((IEnumerable<DDLCompanyTypeItem>)supplydata.CompanyTypeItems));
                    __builder.AddComponentParameter(67, "Width", "220px");
                    __builder.AddComponentParameter(68, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(selectedCompanyTypeId));
                    __builder.AddComponentParameter(69, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>((object)this, __value => selectedCompanyTypeId = __value, selectedCompanyTypeId))));
                    __builder.AddComponentParameter(70, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<int>>>((Expression<Func<int>>)(() => selectedCompanyTypeId)));
                    __builder.AddAttribute(71, "ChildContent", (RenderFragment)(__builder2 =>
                    {
                        __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(72);
                        __builder2.AddComponentParameter(73, "Text", "displayText");
                        __builder2.AddComponentParameter(74, "Value", "type");
                        __builder2.CloseComponent();
                    }));
                    __builder.AddComponentReferenceCapture(75, __value => DDLCompanyTypes = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, DDLCompanyTypeItem>)__value);
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(76, "&nbsp;\r\n                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(77);
                    // Save and back use async handlers (Func<MouseEventArgs, Task>). Blazor
                    // re-renders when the handler first yields and again when its task completes,
                    // so flag or message changes made inside saveCompany or closeCompanyEditDialog
                    // show up without an explicit StateHasChanged.
                    __builder.AddComponentParameter(78, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<MouseEventArgs, Task>(saveCompany))));
                    __builder.AddAttribute(79, "ChildContent", (RenderFragment)(__builder2 => __builder2.AddContent(80, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["GlobalSave"])));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(81, "\r\n                &nbsp;\r\n                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(82);
                    __builder.AddComponentParameter(83, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<MouseEventArgs, Task>(closeCompanyEditDialog))));
                    __builder.AddAttribute(84, "ChildContent", (RenderFragment)(__builder2 => __builder2.AddContent(85, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["GlobalBack"])));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(86, "\r\n            <br>\r\n            ");
                    __builder.OpenElement(87, "div");
                    __builder.AddContent(88, UI_Response);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(89, "\r\n            ");
                    __builder.OpenElement(90, "div");
                    __builder.AddAttribute(91, "class", "UI_Response");
                    __builder.AddContent(92, UI_ErrorResponse);
                    __builder.CloseElement();
                    // Closes the outer bordered div opened at the start of this branch. Here the
                    // message divs sit inside the box, unlike view mode, where they follow the
                    // grid.
                    __builder.CloseElement();
                }
                // Supply-type edit branch: one text box for the display name plus save and back
                // buttons, laid out like the company editor but without a dropdown.
                if (isEditSupplyTypeMode)
                {
                    __builder.OpenElement(93, "div");
                    __builder.AddAttribute(94, "id", "hurz");
                    __builder.AddAttribute(95, "style", "border-color:gray;border:thin;height:90%; width:90%;display:inline-block;");
                    __builder.OpenElement(96, "div");
                    __builder.AddAttribute(97, "id", "SupplyTypeTypeDisplayName");
                    __builder.AddAttribute(98, "style", "visibility:visible;display:inline-block;");
                    __builder.OpenElement(99, "label");
                    __builder.AddAttribute(100, "for", "tbSupplyTypeDisplayName");
                    __builder.AddAttribute(101, "class", "example-lable");
                    __builder.AddContent(102, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["SuppliesPageProductType"]);
                    __builder.AddContent(103, ":");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(104, "\r\n                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(105);
                    __builder.AddComponentParameter(106, "ID", "tbSupplyTypeDisplayName");
                    __builder.AddComponentParameter(107, "Placeholder", "Wert");
                    __builder.AddComponentParameter(108, "FloatLabelType", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Never));
                    // Two-way bound to supplydata.sSupplyTypeDisplayName in the same way the
                    // company name is bound. Edits land on the loaded object.
                    __builder.AddComponentParameter(109, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(supplydata.sSupplyTypeDisplayName));
                    __builder.AddComponentParameter(110, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, __value => supplydata.sSupplyTypeDisplayName = __value, supplydata.sSupplyTypeDisplayName))));
                    __builder.AddComponentParameter(111, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>((Expression<Func<string>>)(() => supplydata.sSupplyTypeDisplayName)));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(112, "\r\n            ");
                    __builder.OpenElement(113, "div");
                    __builder.AddAttribute(114, "id", "Buttons");
                    __builder.AddAttribute(115, "style", "visibility:visible;margin:30px;display:inline-block;");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(116);
                    // saveSupplyType and closeSupplyTypeDialog follow the same async callback
                    // pattern as the company buttons, including the re-render after their tasks
                    // complete.
                    __builder.AddComponentParameter(117, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<MouseEventArgs, Task>(saveSupplyType))));
                    __builder.AddAttribute(118, "ChildContent", (RenderFragment)(__builder2 => __builder2.AddContent(119, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["GlobalSave"])));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(120, "\r\n                &nbsp;\r\n                ");
                    __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(121);
                    __builder.AddComponentParameter(122, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<MouseEventArgs, Task>(closeSupplyTypeDialog))));
                    __builder.AddAttribute(123, "ChildContent", (RenderFragment)(__builder2 => __builder2.AddContent(124, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["GlobalBack"])));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(125, "\r\n            <br>\r\n            ");
                    __builder.OpenElement(126, "div");
                    __builder.AddContent(127, UI_Response);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(128, "\r\n            ");
                    __builder.OpenElement(129, "div");
                    __builder.AddAttribute(130, "class", "UI_Response");
                    __builder.AddContent(131, UI_ErrorResponse);
                    __builder.CloseElement();
                    // Closes this branch's outer div, keeping both message areas inside the
                    // bordered box as in the company editor.
                    __builder.CloseElement();
                }
            }

        }


        /// <summary>
        /// Set by Blazor's property injection when the component is created, before its first
        /// render, which is why BuildRenderTree indexes it with no null check; default! only
        /// silences the nullable warning. Every caption and placeholder in the tree is looked up by
        /// key here and cast to string.
        /// </summary>
        [Inject]
        private IStringLocalizer<StringResources> StrRec { get; set; } = default!;
        /// <summary>
        /// Navigation service supplied by property injection; default! marks it as filled by the
        /// framework, not by a constructor.
        /// </summary>
        [Inject]
        private NavigationManager Navigation { get; set; } = default!;

    }
}
