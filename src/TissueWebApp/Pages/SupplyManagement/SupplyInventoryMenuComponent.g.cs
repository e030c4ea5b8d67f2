#pragma warning disable 1591

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    #line default
    using System;
    using Microsoft.AspNetCore.Components;
    #line default
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Notifications;
    using Microsoft.Extensions.Localization;
    using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
    using PelleNia.Tissue.TissueServer.TissueServerClassLibrary;
    using Syncfusion.Blazor.SplitButtons;
    using System.Text.Json;
    using Syncfusion.Blazor.RichTextEditor;
    using MudBlazor;
    public class SupplyInventoryMenuComponent : SupplyInventoryMenuComponentBase, IDisposable
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<style>\r\n    .custom-dialog {\r\n        height: 950px; /* Set your desired height */\r\n    }\r\n\r\n</style>\r\n<br>");
            if (supplydata == null)
            {
                __builder.AddMarkupContent(1, "<div class=\"row\"><div class=\"col-md-12\"><h3><p><em>Lade Inventardaten ...</em></p></h3></div></div>");
            }
            else
            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "UI_Response_darkgreen_f");
                __builder.AddContent(4, UI_Response);
                __builder.CloseElement();
                __builder.AddMarkupContent(5, "\r\n    ");
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "class", "UI_Response_red_f");
                __builder.AddContent(8, UI_ErrorResponse);
                __builder.CloseElement();
                __builder.AddMarkupContent(9, "\r\n    ");
                __builder.OpenElement(10, "div");
                __builder.AddAttribute(11, "class", "UI_Response_info");
                __builder.AddMarkupContent(12, "<br>");
                __builder.OpenElement(13, "b");
                __builder.AddContent(14, UI_Response2);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(15, "\r\n                            ");
                __builder.OpenElement(16, "div");
                __builder.AddAttribute(17, "style", gridStyle);
                __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement.SupplyInventoryMenuComponent.TypeInference.CreateSfGrid_0<SuppliesInventory>(__builder, 18, 19, 25d, 20, ToolbarItems, 21, false, 22, GridQuery, 23, true, 24, supplydata.suppliesInventoriesgrid, 25, "InventarGrid", 26, true, 27, true, 28, true, 29, true, 30, (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridTemplates>(31);
                    __builder2.AddAttribute(32, "EmptyRecordTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Syncfusion.Blazor.Grids.EmptyRecordTemplateContext>)((context) => (__builder3) => {
                        __builder3.AddMarkupContent(33, "<span>...</span>");
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(34, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEditSettings>(35);
                    __builder2.AddComponentParameter(36, "AllowAdding", true);
                    __builder2.AddComponentParameter(37, "AllowEditing", true);
                    __builder2.AddComponentParameter(38, "AllowDeleting", true);
                    __builder2.AddComponentParameter(39, "Mode", EditMode.Dialog);
                    __builder2.AddComponentParameter(40, "ShowDeleteConfirmDialog", true);
                    __builder2.AddComponentParameter(41, "Dialog", DialogParams);
                    __builder2.AddAttribute(42, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder3) => {
                        string caption = "";
                        if (!this.isAddMode)
                        {
                            caption = StrRec["GridEditDialogCaption"];
                        }
                        else
                        {
                            caption = StrRec["GridAddDialogCaption"];
                        }
                        __builder3.OpenElement(43, "span");
                        __builder3.AddContent(44, caption);
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.AddAttribute(45, "Template", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder3) => {
                        __builder3.OpenElement(46, "div");
                        if (!isAddMode)
                        {
                            __builder3.OpenElement(47, "div");
                            __builder3.AddAttribute(48, "class", "form-row");
                            __builder3.OpenElement(49, "div");
                            __builder3.AddAttribute(50, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>>(51);
                            __builder3.AddComponentParameter(52, "ID", "CompanyList");
                            __builder3.AddComponentParameter(53, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(54, "Enabled", false);
                            __builder3.AddComponentParameter(55, "Placeholder", (string)StrRec["SuppliesPageManuSupp"]);
                            __builder3.AddComponentParameter(56, "DataSource", supplydata.suppliesCompanies);
                            __builder3.AddComponentParameter(57, "Width", "220px");
                            __builder3.AddComponentParameter(58, "Value", supplydata.iCompanyId);
                            __builder3.AddComponentParameter(59, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iCompanyId = __value));
                            __builder3.AddComponentParameter(60, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iCompanyId));
                            __builder3.AddAttribute(61, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(62);
                                __builder4.AddComponentParameter(63, "Text", "SuppliesCompanyName");
                                __builder4.AddComponentParameter(64, "Value", "SuppliesCompanyId");
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(65, (__value) => {
                                DDLCompanies = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(66, "\r\n                        ");
                            __builder3.OpenElement(67, "div");
                            __builder3.AddAttribute(68, "class", "form-row");
                            __builder3.OpenElement(69, "div");
                            __builder3.AddAttribute(70, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, DDLCompanyTypeItem>>(71);
                            __builder3.AddComponentParameter(72, "style", "width:95% !important;");
                            __builder3.AddComponentParameter(73, "ID", "CompanyTypeList");
                            __builder3.AddComponentParameter(74, "Enabled", false);
                            __builder3.AddComponentParameter(75, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(76, "Placeholder", "Hurz");
                            __builder3.AddComponentParameter(77, "DataSource", supplydata.CompanyTypeItemsForAddEdit);
                            __builder3.AddComponentParameter(78, "Width", "220px");
                            __builder3.AddComponentParameter(79, "Value", supplydata.iCompanyType);
                            __builder3.AddComponentParameter(80, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iCompanyType = __value));
                            __builder3.AddComponentParameter(81, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iCompanyType));
                            __builder3.AddAttribute(82, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(83);
                                __builder4.AddComponentParameter(84, "Text", "displayText");
                                __builder4.AddComponentParameter(85, "Value", "type");
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(86, (__value) => {
                                DDLCompanyTypes = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, DDLCompanyTypeItem>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(87, "\r\n                        ");
                            __builder3.OpenElement(88, "div");
                            __builder3.AddAttribute(89, "class", "form-row");
                            __builder3.OpenElement(90, "div");
                            __builder3.AddAttribute(91, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(92);
                            __builder3.AddComponentParameter(93, "ID", "ProductNameTB");
                            __builder3.AddComponentParameter(94, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(95, "Enabled", false);
                            __builder3.AddComponentParameter(96, "Placeholder", (string)StrRec["SuppliesPageProductName"]);
                            __builder3.AddComponentParameter(97, "Value", supplydata.sProductName);
                            __builder3.AddComponentParameter(98, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sProductName = __value));
                            __builder3.AddComponentParameter(99, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sProductName));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(100, "\r\n                        ");
                            __builder3.OpenElement(101, "div");
                            __builder3.AddAttribute(102, "class", "form-row");
                            __builder3.OpenElement(103, "div");
                            __builder3.AddAttribute(104, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesType>>(105);
                            __builder3.AddComponentParameter(106, "Enabled", false);
                            __builder3.AddComponentParameter(107, "ID", "TypeList");
                            __builder3.AddComponentParameter(108, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(109, "Placeholder", (string)StrRec["SuppliesPageProductType"]);
                            __builder3.AddComponentParameter(110, "DataSource", supplydata.suppliesTypesDDL);
                            __builder3.AddComponentParameter(111, "Width", "220px");
                            __builder3.AddComponentParameter(112, "Value", supplydata.iProductType);
                            __builder3.AddComponentParameter(113, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iProductType = __value));
                            __builder3.AddComponentParameter(114, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iProductType));
                            __builder3.AddAttribute(115, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(116);
                                __builder4.AddComponentParameter(117, "Text", "SuppliesTypeDisplayName");
                                __builder4.AddComponentParameter(118, "Value", "SuppliesTypeId");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(119, "\r\n                                    ");
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<int, SuppliesType>>(120);
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(121, (__value) => {
                                DDLTypes = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesType>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(122, "\r\n                        ");
                            __builder3.OpenElement(123, "div");
                            __builder3.AddAttribute(124, "class", "form-row");
                            __builder3.OpenElement(125, "div");
                            __builder3.AddAttribute(126, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfNumericTextBox<int?>>(127);
                            __builder3.AddComponentParameter(128, "Placeholder", (string)StrRec["SuppliesPageNumberOfUnits"]);
                            __builder3.AddComponentParameter(129, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(130, "Value", supplydata.iNumberOfUnits);
                            __builder3.AddComponentParameter(131, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, __value => supplydata.iNumberOfUnits = __value));
                            __builder3.AddComponentParameter(132, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => supplydata.iNumberOfUnits));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(133, "\r\n                        ");
                            __builder3.OpenElement(134, "div");
                            __builder3.AddAttribute(135, "class", "form-row");
                            __builder3.OpenElement(136, "div");
                            __builder3.AddAttribute(137, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfNumericTextBox<int?>>(138);
                            __builder3.AddComponentParameter(139, "Placeholder", (string)StrRec["SuppliesPageAvailableUnits"]);
                            __builder3.AddComponentParameter(140, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(141, "Value", supplydata.iAvailableUnits);
                            __builder3.AddComponentParameter(142, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, __value => supplydata.iAvailableUnits = __value));
                            __builder3.AddComponentParameter(143, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => supplydata.iAvailableUnits));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(144, "\r\n                        ");
                            __builder3.OpenElement(145, "div");
                            __builder3.AddAttribute(146, "class", "form-row");
                            __builder3.OpenElement(147, "div");
                            __builder3.AddAttribute(148, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(149);
                            __builder3.AddComponentParameter(150, "ID", "SerialNrTB");
                            __builder3.AddComponentParameter(151, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(152, "Placeholder", (string)StrRec["SuppliesPageSerialNumber"]);
                            __builder3.AddComponentParameter(153, "Value", supplydata.sSerialNumber);
                            __builder3.AddComponentParameter(154, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sSerialNumber = __value));
                            __builder3.AddComponentParameter(155, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sSerialNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(156, "\r\n                        ");
                            __builder3.OpenElement(157, "div");
                            __builder3.AddAttribute(158, "class", "form-row");
                            __builder3.OpenElement(159, "div");
                            __builder3.AddAttribute(160, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(161);
                            __builder3.AddComponentParameter(162, "ID", "LotNrTB");
                            __builder3.AddComponentParameter(163, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(164, "Placeholder", (string)StrRec["SuppliesPageLotNumber"]);
                            __builder3.AddComponentParameter(165, "Value", supplydata.sLotNumber);
                            __builder3.AddComponentParameter(166, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sLotNumber = __value));
                            __builder3.AddComponentParameter(167, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sLotNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(168, "\r\n                        ");
                            __builder3.OpenElement(169, "div");
                            __builder3.AddAttribute(170, "class", "form-row");
                            __builder3.OpenElement(171, "div");
                            __builder3.AddAttribute(172, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(173);
                            __builder3.AddComponentParameter(174, "Enabled", false);
                            __builder3.AddComponentParameter(175, "ID", "sSupplierSKU");
                            __builder3.AddComponentParameter(176, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(177, "Placeholder", (string)StrRec["SuppliesPageSupplierSKU"]);
                            __builder3.AddComponentParameter(178, "Value", supplydata.sSupplierSKU);
                            __builder3.AddComponentParameter(179, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sSupplierSKU = __value));
                            __builder3.AddComponentParameter(180, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sSupplierSKU));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(181, "\r\n                        ");
                            __builder3.OpenElement(182, "div");
                            __builder3.AddAttribute(183, "class", "form-row");
                            __builder3.OpenElement(184, "div");
                            __builder3.AddAttribute(185, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(186);
                            __builder3.AddComponentParameter(187, "Enabled", false);
                            __builder3.AddComponentParameter(188, "ID", "sManufacturerSKU");
                            __builder3.AddComponentParameter(189, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(190, "Placeholder", (string)StrRec["SuppliesPageManufacturerSKU"]);
                            __builder3.AddComponentParameter(191, "Value", supplydata.sManufacturerSKU);
                            __builder3.AddComponentParameter(192, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sManufacturerSKU = __value));
                            __builder3.AddComponentParameter(193, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sManufacturerSKU));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(194, "\r\n                        ");
                            __builder3.OpenElement(195, "div");
                            __builder3.AddAttribute(196, "class", "form-row");
                            __builder3.OpenElement(197, "div");
                            __builder3.AddAttribute(198, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<DateOnly?>>(199);
                            __builder3.AddComponentParameter(200, "Placeholder", (string)StrRec["SuppliesPageDeliveryOn"]);
                            __builder3.AddComponentParameter(201, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(202, "ValidateOnInput", true);
                            __builder3.AddComponentParameter(203, "Format", FormatString);
                            __builder3.AddComponentParameter(204, "InputFormats", new string[] { "dd.MM.yyyy", "dd/MMM/yyy", "yyyy/MM/dd" });
                            __builder3.AddComponentParameter(205, "Value", supplydata.dDateOfDelivery);
                            __builder3.AddComponentParameter(206, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateOnly?>(this, __value => supplydata.dDateOfDelivery = __value));
                            __builder3.AddComponentParameter(207, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateOnly?>>)(() => supplydata.dDateOfDelivery));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            if (isReusable != null)
                            {
                                if (isReusable == false)
                                {
                                    __builder3.OpenElement(208, "div");
                                    __builder3.AddAttribute(209, "class", "form-row");
                                    __builder3.OpenElement(210, "div");
                                    __builder3.AddAttribute(211, "class", "form-group col-md-6");
                                    __builder3.OpenElement(212, "label");
                                    __builder3.AddAttribute(213, "for", "Ablaufdatum");
                                    __builder3.AddAttribute(214, "class", "example-label");
                                    __builder3.AddContent(215, (string)StrRec["SuppliesPageExpirationDate"]);
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(216, "\r\n                                        ");
                                    __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<DateOnly?>>(217);
                                    __builder3.AddComponentParameter(218, "Placeholder", (string)StrRec["SuppliesPageBestBefore"]);
                                    __builder3.AddComponentParameter(219, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                                    __builder3.AddComponentParameter(220, "ValidateOnInput", true);
                                    __builder3.AddComponentParameter(221, "Format", FormatString);
                                    __builder3.AddComponentParameter(222, "Value", supplydata.dExpirationDate);
                                    __builder3.AddComponentParameter(223, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateOnly?>(this, __value => supplydata.dExpirationDate = __value));
                                    __builder3.AddComponentParameter(224, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateOnly?>>)(() => supplydata.dExpirationDate));
                                    __builder3.CloseComponent();
                                    __builder3.CloseElement();
                                    __builder3.CloseElement();
                                }
                                else
                                {
                                    __builder3.AddMarkupContent(225, "<br>\r\n                                ");
                                    __builder3.OpenElement(226, "div");
                                    __builder3.AddAttribute(227, "class", "form-row");
                                    __builder3.OpenElement(228, "div");
                                    __builder3.AddAttribute(229, "class", "form-group col-md-6");
                                    __builder3.OpenElement(230, "label");
                                    __builder3.AddAttribute(231, "for", "Wiederverwendbar");
                                    __builder3.AddAttribute(232, "class", "example-label");
                                    __builder3.AddContent(233, Wiederverwendbar);
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(234, "\r\n                                        ");
                                    __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement.SupplyInventoryMenuComponent.TypeInference.CreateSfCheckBox_1<bool>(__builder3, 235, 236, "bool?", 237, true, 238, true);
                                    __builder3.CloseElement();
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(239, "\r\n                                <br>");
                                }
                            }
                            __builder3.OpenElement(240, "div");
                            __builder3.AddAttribute(241, "class", "form-row");
                            __builder3.OpenElement(242, "div");
                            __builder3.AddAttribute(243, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>>(244);
                            __builder3.AddComponentParameter(245, "Enabled", false);
                            __builder3.AddComponentParameter(246, "ID", "CompanyList");
                            __builder3.AddComponentParameter(247, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(248, "Placeholder", (string)StrRec["SuppliesPageNote"]);
                            __builder3.AddComponentParameter(249, "DataSource", supplydata.suppliesCompanies);
                            __builder3.AddComponentParameter(250, "Width", "220px");
                            __builder3.AddComponentParameter(251, "Value", supplydata.iSupplier);
                            __builder3.AddComponentParameter(252, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iSupplier = __value));
                            __builder3.AddComponentParameter(253, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iSupplier));
                            __builder3.AddAttribute(254, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(255);
                                __builder4.AddComponentParameter(256, "Text", "SuppliesCompanyName");
                                __builder4.AddComponentParameter(257, "Value", "SuppliesCompanyId");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(258, "\r\n                                    ");
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<int, SuppliesCompany>>(259);
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(260, (__value) => {
                                DDLSuppliers = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                        }
                        else
                        {
                            __builder3.OpenElement(261, "div");
                            __builder3.AddAttribute(262, "class", "form-row");
                            __builder3.OpenElement(263, "div");
                            __builder3.AddAttribute(264, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>>(265);
                            __builder3.AddComponentParameter(266, "ID", "CompanyEditList");
                            __builder3.AddComponentParameter(267, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(268, "Enabled", true);
                            __builder3.AddComponentParameter(269, "Placeholder", (string)StrRec["SuppliesPageManuSupp"]);
                            __builder3.AddComponentParameter(270, "DataSource", supplydata.suppliesCompanies);
                            __builder3.AddComponentParameter(271, "Width", "220px");
                            __builder3.AddComponentParameter(272, "Value", supplydata.iCompanyId);
                            __builder3.AddComponentParameter(273, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iCompanyId = __value));
                            __builder3.AddComponentParameter(274, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iCompanyId));
                            __builder3.AddAttribute(275, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(276);
                                __builder4.AddComponentParameter(277, "Text", "SuppliesCompanyName");
                                __builder4.AddComponentParameter(278, "Value", "SuppliesCompanyId");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(279, "\r\n                                    ");
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<int, SuppliesCompany>>(280);
                                __builder4.AddComponentParameter(281, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCompany>>(this, args => selectCompany(args)));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(282, (__value) => {
                                DDLEditCompanies = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(283, "\r\n                        ");
                            __builder3.OpenElement(284, "div");
                            __builder3.AddAttribute(285, "class", "form-row");
                            __builder3.OpenElement(286, "div");
                            __builder3.AddAttribute(287, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(288);
                            __builder3.AddComponentParameter(289, "Enabled", false);
                            __builder3.AddComponentParameter(290, "Width", "220px");
                            __builder3.AddComponentParameter(291, "ID", "CompanyTypeList");
                            __builder3.AddComponentParameter(292, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(293, "Placeholder", (string)StrRec["SuppliesPageSource"]);
                            __builder3.AddComponentParameter(294, "Value", supplydata.sCompanyTypeDisplayName);
                            __builder3.AddComponentParameter(295, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sCompanyTypeDisplayName = __value));
                            __builder3.AddComponentParameter(296, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sCompanyTypeDisplayName));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(297, "\r\n                        ");
                            __builder3.OpenElement(298, "div");
                            __builder3.AddAttribute(299, "class", "form-row");
                            __builder3.OpenElement(300, "div");
                            __builder3.AddAttribute(301, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCatalog>>(302);
                            __builder3.AddComponentParameter(303, "DataSource", ddlEditProductsList);
                            __builder3.AddComponentParameter(304, "ID", "CatalogEditList");
                            __builder3.AddComponentParameter(305, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(306, "Enabled", ProductDDLEnabled);
                            __builder3.AddComponentParameter(307, "Placeholder", "Produkt");
                            __builder3.AddComponentParameter(308, "Width", "220px");
                            __builder3.AddComponentParameter(309, "Value", supplydata.iCatalogId);
                            __builder3.AddComponentParameter(310, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iCatalogId = __value));
                            __builder3.AddComponentParameter(311, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iCatalogId));
                            __builder3.AddAttribute(312, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(313);
                                __builder4.AddComponentParameter(314, "Text", "ProductName");
                                __builder4.AddComponentParameter(315, "Value", "CatalogId");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(316, "\r\n                                    ");
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<int, SuppliesCatalog>>(317);
                                __builder4.AddComponentParameter(318, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, SuppliesCatalog>>(this, args => selectProduct(args)));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(319, (__value) => {
                                DDLEditProducts = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCatalog>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(320, "\r\n                        ");
                            __builder3.OpenElement(321, "div");
                            __builder3.AddAttribute(322, "class", "form-row");
                            __builder3.OpenElement(323, "div");
                            __builder3.AddAttribute(324, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(325);
                            __builder3.AddComponentParameter(326, "Enabled", false);
                            __builder3.AddComponentParameter(327, "Width", "220px");
                            __builder3.AddComponentParameter(328, "ID", "ProductTypeList");
                            __builder3.AddComponentParameter(329, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(330, "Placeholder", (string)StrRec["SuppliesPageProductType"]);
                            __builder3.AddComponentParameter(331, "Value", supplydata.sSupplyTypeDisplayName);
                            __builder3.AddComponentParameter(332, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sSupplyTypeDisplayName = __value));
                            __builder3.AddComponentParameter(333, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sSupplyTypeDisplayName));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(334, "\r\n                        ");
                            __builder3.OpenElement(335, "div");
                            __builder3.AddAttribute(336, "class", "form-row");
                            __builder3.OpenElement(337, "div");
                            __builder3.AddAttribute(338, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfNumericTextBox<int?>>(339);
                            __builder3.AddComponentParameter(340, "Placeholder", (string)StrRec["SuppliesPageNumberOfUnits"]);
                            __builder3.AddComponentParameter(341, "Min", (int?)0);
                            __builder3.AddComponentParameter(342, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(343, "Value", supplydata.iNumberOfUnits);
                            __builder3.AddComponentParameter(344, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, __value => supplydata.iNumberOfUnits = __value));
                            __builder3.AddComponentParameter(345, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => supplydata.iNumberOfUnits));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(346, "\r\n                        ");
                            __builder3.OpenElement(347, "div");
                            __builder3.AddAttribute(348, "class", "form-row");
                            __builder3.OpenElement(349, "div");
                            __builder3.AddAttribute(350, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfNumericTextBox<int?>>(351);
                            __builder3.AddComponentParameter(352, "Placeholder", (string)StrRec["SuppliesPageAvailableUnits"]);
                            __builder3.AddComponentParameter(353, "Min", (int?)0);
                            __builder3.AddComponentParameter(354, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(355, "Value", supplydata.iAvailableUnits);
                            __builder3.AddComponentParameter(356, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, __value => supplydata.iAvailableUnits = __value));
                            __builder3.AddComponentParameter(357, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => supplydata.iAvailableUnits));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(358, "\r\n                        ");
                            __builder3.OpenElement(359, "div");
                            __builder3.AddAttribute(360, "class", "form-row");
                            __builder3.OpenElement(361, "div");
                            __builder3.AddAttribute(362, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(363);
                            __builder3.AddComponentParameter(364, "ID", "SerialNrTB");
                            __builder3.AddComponentParameter(365, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(366, "Placeholder", (string)StrRec["SuppliesPageSerialNumber"]);
                            __builder3.AddComponentParameter(367, "Value", supplydata.sSerialNumber);
                            __builder3.AddComponentParameter(368, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sSerialNumber = __value));
                            __builder3.AddComponentParameter(369, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sSerialNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(370, "\r\n                        ");
                            __builder3.OpenElement(371, "div");
                            __builder3.AddAttribute(372, "class", "form-row");
                            __builder3.OpenElement(373, "div");
                            __builder3.AddAttribute(374, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(375);
                            __builder3.AddComponentParameter(376, "ID", "LotNrTB");
                            __builder3.AddComponentParameter(377, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(378, "Placeholder", (string)StrRec["SuppliesPageLotNumber"]);
                            __builder3.AddComponentParameter(379, "Value", supplydata.sLotNumber);
                            __builder3.AddComponentParameter(380, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sLotNumber = __value));
                            __builder3.AddComponentParameter(381, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sLotNumber));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(382, "\r\n                        ");
                            __builder3.OpenElement(383, "div");
                            __builder3.AddAttribute(384, "class", "form-row");
                            __builder3.OpenElement(385, "div");
                            __builder3.AddAttribute(386, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(387);
                            __builder3.AddComponentParameter(388, "Enabled", false);
                            __builder3.AddComponentParameter(389, "ID", "sSupplierSKU");
                            __builder3.AddComponentParameter(390, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(391, "Placeholder", (string)StrRec["SuppliesPageSupplierSKU"]);
                            __builder3.AddComponentParameter(392, "Value", supplydata.sSupplierSKU);
                            __builder3.AddComponentParameter(393, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sSupplierSKU = __value));
                            __builder3.AddComponentParameter(394, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sSupplierSKU));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(395, "\r\n                        ");
                            __builder3.OpenElement(396, "div");
                            __builder3.AddAttribute(397, "class", "form-row");
                            __builder3.OpenElement(398, "div");
                            __builder3.AddAttribute(399, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(400);
                            __builder3.AddComponentParameter(401, "Enabled", false);
                            __builder3.AddComponentParameter(402, "ID", "sManufacturerSKU");
                            __builder3.AddComponentParameter(403, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(404, "Placeholder", (string)StrRec["SuppliesPageManufacturerSKU"]);
                            __builder3.AddComponentParameter(405, "Value", supplydata.sManufacturerSKU);
                            __builder3.AddComponentParameter(406, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => supplydata.sManufacturerSKU = __value));
                            __builder3.AddComponentParameter(407, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => supplydata.sManufacturerSKU));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(408, "\r\n                        ");
                            __builder3.OpenElement(409, "div");
                            __builder3.AddAttribute(410, "class", "form-row");
                            __builder3.OpenElement(411, "div");
                            __builder3.AddAttribute(412, "class", "form-group col-md-6");
                            __builder3.OpenElement(413, "label");
                            __builder3.AddAttribute(414, "for", "Lieferdatum");
                            __builder3.AddAttribute(415, "class", "example-label");
                            __builder3.AddContent(416, (string)StrRec["SuppliesPageDateOfDelivery"]);
                            __builder3.CloseElement();
                            __builder3.AddMarkupContent(417, "\r\n                                ");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<DateOnly?>>(418);
                            __builder3.AddComponentParameter(419, "Placeholder", (string)StrRec["SuppliesPageDeliveryOn"]);
                            __builder3.AddComponentParameter(420, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                            __builder3.AddComponentParameter(421, "ValidateOnInput", true);
                            __builder3.AddComponentParameter(422, "Format", FormatString);
                            __builder3.AddComponentParameter(423, "Value", supplydata.dDateOfDelivery);
                            __builder3.AddComponentParameter(424, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateOnly?>(this, __value => supplydata.dDateOfDelivery = __value));
                            __builder3.AddComponentParameter(425, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateOnly?>>)(() => supplydata.dDateOfDelivery));
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            if (isReusable != null)
                            {
                                if (isReusable == false)
                                {
                                    __builder3.OpenElement(426, "div");
                                    __builder3.AddAttribute(427, "class", "form-row");
                                    __builder3.OpenElement(428, "div");
                                    __builder3.AddAttribute(429, "class", "form-group col-md-6");
                                    __builder3.OpenElement(430, "label");
                                    __builder3.AddAttribute(431, "for", "Ablaufdatum");
                                    __builder3.AddAttribute(432, "class", "example-label");
                                    __builder3.AddContent(433, (string)StrRec["SuppliesPageExpirationDate"]);
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(434, "\r\n                                        ");
                                    __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<DateOnly?>>(435);
                                    __builder3.AddComponentParameter(436, "Placeholder", (string)StrRec["SuppliesPageBestBefore"]);
                                    __builder3.AddComponentParameter(437, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                                    __builder3.AddComponentParameter(438, "ValidateOnInput", true);
                                    __builder3.AddComponentParameter(439, "Format", FormatString);
                                    __builder3.AddComponentParameter(440, "Value", supplydata.dExpirationDate);
                                    __builder3.AddComponentParameter(441, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateOnly?>(this, __value => supplydata.dExpirationDate = __value));
                                    __builder3.AddComponentParameter(442, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateOnly?>>)(() => supplydata.dExpirationDate));
                                    __builder3.CloseComponent();
                                    __builder3.CloseElement();
                                    __builder3.CloseElement();
                                }
                                else
                                {
                                    __builder3.AddMarkupContent(443, "<br>\r\n                                ");
                                    __builder3.OpenElement(444, "div");
                                    __builder3.AddAttribute(445, "class", "form-row");
                                    __builder3.OpenElement(446, "div");
                                    __builder3.AddAttribute(447, "class", "form-group col-md-6");
                                    __builder3.OpenElement(448, "label");
                                    __builder3.AddAttribute(449, "for", "Wiederverwendbar");
                                    __builder3.AddAttribute(450, "class", "example-label");
                                    __builder3.AddContent(451, Wiederverwendbar);
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(452, "\r\n                                        ");
                                    __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement.SupplyInventoryMenuComponent.TypeInference.CreateSfCheckBox_2<bool>(__builder3, 453, 454, "bool?", 455, true, 456, true);
                                    __builder3.CloseElement();
                                    __builder3.CloseElement();
                                    __builder3.AddMarkupContent(457, "\r\n                                <br>");
                                }
                            }
                            else
                            {
                                __builder3.OpenElement(458, "div");
                                __builder3.AddAttribute(459, "class", "form-row");
                                __builder3.OpenElement(460, "div");
                                __builder3.AddAttribute(461, "class", "form-group col-md-6");
                                __builder3.OpenElement(462, "label");
                                __builder3.AddAttribute(463, "for", "Ablaufdatum");
                                __builder3.AddAttribute(464, "class", "example-label");
                                __builder3.AddContent(465, (string)StrRec["SuppliesPageExpirationDate"]);
                                __builder3.CloseElement();
                                __builder3.AddMarkupContent(466, "\r\n                                    ");
                                __builder3.OpenComponent<global::Syncfusion.Blazor.Calendars.SfDatePicker<DateOnly?>>(467);
                                __builder3.AddComponentParameter(468, "Placeholder", (string)StrRec["SuppliesPageBestBefore"]);
                                __builder3.AddComponentParameter(469, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                                __builder3.AddComponentParameter(470, "ValidateOnInput", true);
                                __builder3.AddComponentParameter(471, "Format", FormatString);
                                __builder3.AddComponentParameter(472, "Value", supplydata.dExpirationDate);
                                __builder3.AddComponentParameter(473, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateOnly?>(this, __value => supplydata.dExpirationDate = __value));
                                __builder3.AddComponentParameter(474, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateOnly?>>)(() => supplydata.dExpirationDate));
                                __builder3.CloseComponent();
                                __builder3.CloseElement();
                                __builder3.CloseElement();
                            }
                            __builder3.OpenElement(475, "div");
                            __builder3.AddAttribute(476, "class", "form-row");
                            __builder3.OpenElement(477, "div");
                            __builder3.AddAttribute(478, "class", "form-group col-md-6");
                            __builder3.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>>(479);
                            __builder3.AddComponentParameter(480, "Enabled", false);
                            __builder3.AddComponentParameter(481, "ID", "CompanyList");
                            __builder3.AddComponentParameter(482, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                            __builder3.AddComponentParameter(483, "Placeholder", (string)StrRec["SuppliesPageNote"]);
                            __builder3.AddComponentParameter(484, "DataSource", supplydata.suppliesCompanies);
                            __builder3.AddComponentParameter(485, "Width", "220px");
                            __builder3.AddComponentParameter(486, "Value", supplydata.iSupplier);
                            __builder3.AddComponentParameter(487, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, __value => supplydata.iSupplier = __value));
                            __builder3.AddComponentParameter(488, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => supplydata.iSupplier));
                            __builder3.AddAttribute(489, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(490);
                                __builder4.AddComponentParameter(491, "Text", "SuppliesCompanyName");
                                __builder4.AddComponentParameter(492, "Value", "SuppliesCompanyId");
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(493, "\r\n                                    ");
                                __builder4.OpenComponent<global::Syncfusion.Blazor.DropDowns.DropDownListEvents<int, SuppliesCompany>>(494);
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.AddComponentReferenceCapture(495, (__value) => {
                                DDLSuppliers = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, SuppliesCompany>)__value;
                            }
                            );
                            __builder3.CloseComponent();
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                        }
                        __builder3.OpenElement(496, "div");
                        __builder3.AddAttribute(497, "class", "form-row");
                        __builder3.OpenElement(498, "div");
                        __builder3.AddAttribute(499, "style", "color:red;font-weight:bold;");
                        __builder3.AddContent(500, err_label);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(501, "\r\n                    <br>");
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(502, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridGroupSettings>(503);
                    __builder2.AddComponentParameter(504, "ShowDropArea", false);
                    __builder2.AddComponentParameter(505, "Columns", InitialGroup);
                    __builder2.AddAttribute(506, "CaptionTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((ctx) => (__builder3) => {
                        var row = ctx as CaptionTemplateContext;
                        __builder3.OpenElement(507, "div");
                        __builder3.OpenElement(508, "b");
                        __builder3.AddContent(509, "Produkttyp: ");
                        __builder3.AddContent(510, row.Key);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(511, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<SuppliesInventory>>(512);
                    __builder2.AddComponentParameter(513, "Grouped", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.GroupedEventArgs>(this, DataGrouped));
                    __builder2.AddComponentParameter(514, "Filtered", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FilteredEventArgs>(this, OnFilterApplied));
                    __builder2.AddComponentParameter(515, "OnActionComplete", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<SuppliesInventory>>(this, InventoryActionCompleteHandlerAsync));
                    __builder2.AddComponentParameter(516, "OnActionBegin", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<SuppliesInventory>>(this, InventoryActionBeginHandlerAsync));
                    __builder2.AddComponentParameter(517, "OnActionFailure", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.FailureEventArgs>(this, InventoryActionFailureHandler));
                    __builder2.AddComponentParameter(518, "OnRecordClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.RecordClickEventArgs<SuppliesInventory>>(this, OnInventorySelectionChanged));
                    __builder2.AddComponentParameter(519, "OnDataBound", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.BeforeDataBoundArgs<SuppliesInventory>>(this, BindGrid));
                    __builder2.AddComponentParameter(520, "OnToolbarClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(521, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridSelectionSettings>(522);
                    __builder2.AddComponentParameter(523, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Row);
                    __builder2.AddComponentParameter(524, "CheckboxOnly", false);
                    __builder2.AddComponentParameter(525, "PersistSelection", false);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(526, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridFilterSettings>(527);
                    __builder2.AddComponentParameter(528, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(529, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridSearchSettings>(530);
                    __builder2.AddComponentParameter(531, "Fields", searchableFileds);
                    __builder2.AddComponentParameter(532, "Operator", Syncfusion.Blazor.Operator.StartsWith);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(533, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridPageSettings>(534);
                    __builder2.AddComponentParameter(535, "PageSize", 25);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(536, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(537);
                    __builder2.AddAttribute(538, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(539);
                        __builder3.AddComponentParameter(540, "Field", "CatalogId");
                        __builder3.AddComponentParameter(541, "IsPrimaryKey", false);
                        __builder3.AddComponentParameter(542, "IsIdentity", false);
                        __builder3.AddComponentParameter(543, "Visible", false);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(544, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(545);
                        __builder3.AddComponentParameter(546, "Field", "Id");
                        __builder3.AddComponentParameter(547, "IsPrimaryKey", true);
                        __builder3.AddComponentParameter(548, "IsIdentity", true);
                        __builder3.AddComponentParameter(549, "Visible", false);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(550, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(551);
                        __builder3.AddComponentParameter(552, "Width", "12%");
                        __builder3.AddComponentParameter(553, "Field", "ProductNameDisplayText");
                        __builder3.AddComponentParameter(554, "AllowFiltering", true);
                        __builder3.AddComponentParameter(555, "AllowSearching", true);
                        __builder3.AddComponentParameter(556, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(557, "HeaderText", (string)StrRec["SuppliesPageProductName"]);
                        __builder3.AddAttribute(558, "Template", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder4) => {
                            var data = (context as SuppliesInventory);
                            string productName = "";
                            if (data.CatalogId > 0)
                            {
                                var itemCatValue = supplydata.suppliesCatalogs.Find(a => a.CatalogId == data.CatalogId);
                                productName = itemCatValue.ProductName;
                            }
                            __builder4.AddContent(559, productName);
                        }
                        ));
                        __builder3.AddAttribute(560, "FilterItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder4) => {
                            var t = (context) as FilterItemTemplateContext;
                            var itemCatValue = supplydata.suppliesCatalogs.Find(a => a.CatalogId == ((SuppliesInventory)t.Record).CatalogId);
                            __builder4.AddContent(561, itemCatValue.ProductName);
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(562, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(563);
                        __builder3.AddComponentParameter(564, "Width", "12%");
                        __builder3.AddComponentParameter(565, "Field", "FilterCatalogToProductTypeReferenceDisplayText");
                        __builder3.AddComponentParameter(566, "AllowSearching", true);
                        __builder3.AddComponentParameter(567, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(568, "HeaderText", (string)StrRec["SuppliesPageProductType"]);
                        __builder3.AddAttribute(569, "Template", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder4) => {
                            var data = (context as SuppliesInventory);
                            string typeName = "";
                            if (data.CatalogId > 0)
                            {
                                var itemCatValue = supplydata.suppliesCatalogs.Find(a => a.CatalogId == data.CatalogId);
                                var itemTypeVal = supplydata.suppliesTypes.Find(a => a.SuppliesTypeId == itemCatValue.ProductType);
                                typeName = itemTypeVal.SuppliesTypeDisplayName;
                            }
                            __builder4.AddContent(570, typeName);
                        }
                        ));
                        __builder3.AddAttribute(571, "FilterItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder4) => {
                            var t = (context) as FilterItemTemplateContext;
                            var itemCatValue = supplydata.suppliesCatalogs.Find(a => a.CatalogId == ((SuppliesInventory)t.Record).CatalogId);
                            var itemTypeVal = supplydata.suppliesTypes.Find(a => a.SuppliesTypeId == itemCatValue.ProductType);
                            __builder4.AddContent(572, itemTypeVal.SuppliesTypeDisplayName);
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(573, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(574);
                        __builder3.AddComponentParameter(575, "Width", "12%");
                        __builder3.AddComponentParameter(576, "Field", "QuantityAvailable");
                        __builder3.AddComponentParameter(577, "AllowSearching", true);
                        __builder3.AddComponentParameter(578, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(579, "HeaderText", (string)StrRec["SuppliesPageAvailable"]);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(580, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(581);
                        __builder3.AddComponentParameter(582, "Width", "12%");
                        __builder3.AddComponentParameter(583, "Field", "NumberOfUnits");
                        __builder3.AddComponentParameter(584, "AllowSearching", true);
                        __builder3.AddComponentParameter(585, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(586, "HeaderText", (string)StrRec["SuppliesPageDeliveryUnits"]);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(587, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(588);
                        __builder3.AddComponentParameter(589, "Width", "12%");
                        __builder3.AddComponentParameter(590, "Field", "SerialNumber");
                        __builder3.AddComponentParameter(591, "AllowSearching", true);
                        __builder3.AddComponentParameter(592, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(593, "HeaderText", (string)StrRec["SuppliesPageSerialNo"]);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(594, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(595);
                        __builder3.AddComponentParameter(596, "Width", "12%");
                        __builder3.AddComponentParameter(597, "Field", "LotNumber");
                        __builder3.AddComponentParameter(598, "AllowSearching", true);
                        __builder3.AddComponentParameter(599, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(600, "HeaderText", (string)StrRec["SuppliesPageLotNo"]);
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(601, "\r\n            ");
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(602);
                        __builder3.AddComponentParameter(603, "Width", "12%");
                        __builder3.AddComponentParameter(604, "Field", "DateOfDelivery");
                        __builder3.AddComponentParameter(605, "AllowSearching", true);
                        __builder3.AddComponentParameter(606, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        __builder3.AddComponentParameter(607, "Format", "dd.MM.yyyy");
                        __builder3.AddComponentParameter(608, "HeaderText", (string)StrRec["SuppliesPageDeliveryDate"]);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(609, "\r\n        ");
                    __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridTemplates>(610);
                    __builder2.AddAttribute(611, "ToolbarTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Object>)((context) => (__builder3) => {
                        __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.SfToolbar>(612);
                        __builder3.AddAttribute(613, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarEvents>(614);
                            __builder4.AddComponentParameter(615, "Clicked", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, ToolbarClickHandler));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(616, "\r\n                    ");
                            __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItems>(617);
                            __builder4.AddAttribute(618, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItem>(619);
                                __builder5.AddComponentParameter(620, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                                __builder5.AddComponentParameter(621, "Text", "Alle Filter entfernen");
                                __builder5.AddComponentParameter(622, "Id", "RemoveAllExcelStyleFilters");
                                __builder5.AddComponentParameter(623, "TooltipText", "Alle Spaltenfilter entfernen");
                                __builder5.AddComponentParameter(624, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(625, "\r\n                        ");
                                __builder5.OpenComponent<global::Syncfusion.Blazor.Navigations.ToolbarItem>(626);
                                __builder5.AddComponentParameter(627, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                                __builder5.AddComponentParameter(628, "Id", "SearchButton");
                                __builder5.AddComponentParameter(629, "PrefixIcon", "e-icons export-excel");
                                __builder5.AddComponentParameter(630, "Text", "Suche");
                                __builder5.AddComponentParameter(631, "Align", Syncfusion.Blazor.Navigations.ItemAlign.Right);
                                __builder5.AddAttribute(632, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(633);
                                    __builder6.AddComponentParameter(634, "ID", "SearchBox");
                                    __builder6.AddComponentParameter(635, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                                    __builder6.AddComponentParameter(636, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, OnValueChanged));
                                    __builder6.AddComponentParameter(637, "Placeholder", "Suche");
                                    __builder6.AddComponentParameter(638, "Width", "300");
                                    __builder6.AddComponentParameter(639, "ShowClearButton", true);
                                    __builder6.AddComponentParameter(640, "Value", RecordSearchTerm);
                                    __builder6.AddComponentParameter(641, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, __value => RecordSearchTerm = __value));
                                    __builder6.AddComponentParameter(642, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => RecordSearchTerm));
                                    __builder6.AddComponentReferenceCapture(643, (__value) => {
                                        SearchBox = (Syncfusion.Blazor.Inputs.SfTextBox)__value;
                                    }
                                    );
                                    __builder6.CloseComponent();
                                    __builder6.AddMarkupContent(644, "\r\n                                ");
                                    __builder6.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(645);
                                    __builder6.AddComponentParameter(646, "id", "Search");
                                    __builder6.AddComponentParameter(647, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, onSearchClick));
                                    __builder6.AddAttribute(648, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                        __builder7.AddContent(649, "Suchen");
                                    }
                                    ));
                                    __builder6.AddComponentReferenceCapture(650, (__value) => {
                                        Search = (Syncfusion.Blazor.Buttons.SfButton)__value;
                                    }
                                    );
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ), 651, (__value) => {
                    InvonteryGrid = __value;
                }
                );
                __builder.CloseElement();
            }
        }
        #pragma warning restore 1998

        [Inject] NavigationManager Navigation { get; set; }
    }
}
#pragma warning restore 1591
