/*
 * Builds the role editing panel for a role and permission page. It has a role dropdown bound
 * two-way to DDLRolesSelectedItemId, with selection events passed to OnValueChange. It has an
 * "active" checkbox bound to isActiveChecked and a role-name text box that is visible only while
 * RoleNameBoxVisible is true. When RolePermissionObjectData is set, it also shows add, edit, save
 * and cancel buttons and two response text areas. All state and handlers (addRole, editRole, save,
 * cancel, isActiveChange) live in the base class. Their values are read again on every render, so
 * a handler must change that state before the component re-renders for the change to show.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission;

/// <summary>
/// Holds only the markup. The fields it binds, and the component references it fills, are declared
/// in RolePermissionAssignmentComponentBase.
/// </summary>
public class RolePermissionAssignmentComponent : RolePermissionAssignmentComponentBase
{
    [Inject] private IStringLocalizer<TissueWebApp.Resources.Shared.StringResources> StrRec { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }

    /// <summary>
    /// Each frame has a fixed sequence number. Blazor's diff uses these numbers to match frames
    /// between renders, so a number must stay tied to one markup position and must not be reused or
    /// computed at runtime.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "style", "border-color:gray;border:thin;height:90%; width:90%;");

        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "id", "RoleDropdown");
        // The localizer is cast to the non-generic interface and indexed by key. The resulting
        // LocalizedString is then converted to its string value for display.
        __builder.AddContent(4, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageUserRole"]);
        __builder.AddMarkupContent(5, ":<br>\r\n        ");

        // The dropdown's value type is int and its items are UserRole. Selecting an item yields
        // that role's Id, not the UserRole object.
        __builder.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<int, PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserRole>>(6);
        __builder.AddComponentParameter(7, "ID", "RoleList");
        __builder.AddComponentParameter(8, "Placeholder", (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageSelectRole"]);
        __builder.AddComponentParameter(9, "DataSource", AllRoles);
        __builder.AddComponentParameter(10, "Width", "320px");
        // Value, ValueChanged and ValueExpression together form a two-way binding. When the user
        // picks a role, the callback writes the new Id into DDLRolesSelectedItemId, and the next
        // render passes it back as Value.
        __builder.AddComponentParameter(11, "Value", DDLRolesSelectedItemId);
        __builder.AddComponentParameter(12, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>(this, __value => DDLRolesSelectedItemId = __value, DDLRolesSelectedItemId)));
        __builder.AddComponentParameter(13, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<int>>)(() => DDLRolesSelectedItemId));
        __builder.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(15);
            // Maps UserRole.RoleName to the shown text and UserRole.Id to the value. The Id
            // property must therefore be an int to match the dropdown's value type.
            __builder2.AddComponentParameter(16, "Text", "RoleName");
            __builder2.AddComponentParameter(17, "Value", "Id");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(18, "\r\n            ");
            __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<int, PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserRole>>(19);
            // OnValueChange receives the library's change arguments, which carry the new int value
            // and the selected UserRole. The callback is created with this component as receiver,
            // so the component re-renders after the handler finishes.
            __builder2.AddComponentParameter(20, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserRole>>(this, OnValueChange));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "&nbsp;       \r\n        ");
        }
        ));
        // DDLRoles is assigned only after this render has been applied, so it is still null during
        // the first BuildRenderTree call.
        __builder.AddComponentReferenceCapture(22, (__value) => { DDLRoles = (Syncfusion.Blazor.DropDowns.SfDropDownList<int, PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserRole>)__value; });
        __builder.CloseComponent();

        __builder.AddMarkupContent(23, "\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(24);
        __builder.AddComponentParameter(25, "id", "cbActive");
        __builder.AddComponentParameter(26, "Label", "aktiv?");
        // Only this checkbox forwards change events to isActiveChange. The checkbox in the
        // role-name box only updates isActiveChecked through its binding.
        __builder.AddComponentParameter(27, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, isActiveChange));
        // Both checkboxes bind to the same isActiveChecked field. A change in either one shows up
        // in the other on the next render.
        __builder.AddComponentParameter(28, "Checked", isActiveChecked);
        __builder.AddComponentParameter(29, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => isActiveChecked = __value, isActiveChecked)));
        __builder.AddComponentParameter(30, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<bool>>)(() => isActiveChecked));
        __builder.AddComponentReferenceCapture(31, (obj) =>
        {
            sfcheck = (SfCheckBox<bool>)obj;
        });
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddMarkupContent(32, "\r\n    ");

        __builder.OpenElement(33, "div");
        __builder.AddAttribute(34, "id", "RoleTextBox");
        // visibility:hidden keeps the box's layout space while it is hidden, so showing it does
        // not shift the controls below it. It is shown while a role is added or renamed.
        __builder.AddAttribute(35, "style", (RoleNameBoxVisible ? "" : "visibility:hidden;") + "width:650px;");
        __builder.AddContent(36, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageRoleName"]);
        __builder.AddContent(37, ":\u00A0");
        __builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(38);
        __builder.AddComponentParameter(39, "ID", "TBRolename");
        __builder.AddComponentParameter(40, "style", "width:250px;");
        __builder.AddComponentReferenceCapture(41, (__value) => { sfTB = (Syncfusion.Blazor.Inputs.SfTextBox)__value; });
        __builder.CloseComponent();

        __builder.AddMarkupContent(42, "&nbsp;\r\n        ");
        __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(43);
        __builder.AddComponentParameter(44, "id", "cbActive");
        __builder.AddComponentParameter(45, "Label", "aktiv?");
        __builder.AddComponentParameter(46, "Checked", isActiveChecked);
        __builder.AddComponentParameter(47, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => isActiveChecked = __value, isActiveChecked)));
        __builder.AddComponentParameter(48, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<bool>>)(() => isActiveChecked));
        __builder.AddComponentReferenceCapture(49, (obj) =>
        {
            sfcheck = (SfCheckBox<bool>)obj;
        });
        __builder.CloseComponent();
        __builder.CloseElement();
        // The button row and the response areas appear only when permission data is loaded.
        // Without it, the page shows only the dropdown, the checkbox and the role-name box.
        if (RolePermissionObjectData != null)
        {
            __builder.OpenElement(50, "div");
            __builder.AddAttribute(51, "style", "width:100%;");

            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(52);
            // Disabled is read from AddButtonDisabled at each render. A change by addRole or
            // editRole takes effect when the component re-renders after the click handler
            // completes.
            __builder.AddComponentParameter(53, "Disabled", AddButtonDisabled);
            // addRole runs on click with the mouse event arguments. Because this component is the
            // callback receiver, it is re-rendered afterwards.
            __builder.AddComponentParameter(54, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, addRole));
            __builder.AddAttribute(55, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(56, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageAdd"]);
            }
            ));
            __builder.AddComponentReferenceCapture(57, (__value) => { SfAddButton = (Syncfusion.Blazor.Buttons.SfButton)__value; });
            __builder.CloseComponent();

            __builder.AddMarkupContent(58, "&nbsp;\r\n            ");
            __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(59);
            // Works like the add button, but follows EditButtonDisabled and calls editRole.
            __builder.AddComponentParameter(60, "Disabled", EditButtonDisabled);
            __builder.AddComponentParameter(61, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, editRole));
            __builder.AddAttribute(62, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(63, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageEdit"]);
            }
            ));
            __builder.AddComponentReferenceCapture(64, (__value) => { SfEditButton = (Syncfusion.Blazor.Buttons.SfButton)__value; });
            __builder.CloseComponent();

            __builder.AddMarkupContent(65, "&nbsp;\r\n\r\n");

            // The two branches differ only in the Disabled value: true when
            // PermissionDetailsSaveButtonDisabled is set, false otherwise. Their sequence numbers
            // differ, so switching between them replaces the button instance rather than updating
            // it. The reference capture then assigns SfSaveButton again.
            if (RolePermissionObjectData.PermissionDetailsSaveButtonDisabled)
            {
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(66);
                __builder.AddComponentParameter(67, "id", "save");
                __builder.AddComponentParameter(68, "Disabled", true);
                __builder.AddComponentParameter(69, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, save));
                __builder.AddComponentParameter(70, "SaveButtonDisabled", SaveButtonDisabled);
                __builder.AddComponentParameter(71, "SaveButtonDisabledChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => SaveButtonDisabled = __value, SaveButtonDisabled)));
                __builder.AddAttribute(72, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    // The label comes from SaveButtonText, so the base class can change it without
                    // touching this markup.
                    __builder2.AddContent(73, SaveButtonText);
                }
                ));
                __builder.AddComponentReferenceCapture(74, (__value) => { SfSaveButton = (Syncfusion.Blazor.Buttons.SfButton)__value; });
                __builder.CloseComponent();

                __builder.AddMarkupContent(75, "\r\n                ");
                __builder.AddMarkupContent(76, "<b>&nbsp;</b>");
            }
            else
            {
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(77);
                __builder.AddComponentParameter(78, "id", "save");
                __builder.AddComponentParameter(79, "Disabled", false);
                __builder.AddComponentParameter(80, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, save));
                __builder.AddComponentParameter(81, "SaveButtonDisabled", SaveButtonDisabled);
                __builder.AddComponentParameter(82, "SaveButtonDisabledChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => SaveButtonDisabled = __value, SaveButtonDisabled)));
                __builder.AddAttribute(83, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddContent(84, SaveButtonText);
                }
                ));
                __builder.AddComponentReferenceCapture(85, (__value) => { SfSaveButton = (Syncfusion.Blazor.Buttons.SfButton)__value; });
                __builder.CloseComponent();

                __builder.AddMarkupContent(86, "\r\n                ");
                __builder.AddMarkupContent(87, "<b>&nbsp;</b>");
            }
            // When CancelButtonDisabled is true, the cancel button is left out of the markup
            // entirely rather than shown disabled.
            if (RolePermissionObjectData.CancelButtonDisabled == false)
            {
                __builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(88);
                __builder.AddComponentParameter(89, "id", "cancel");
                __builder.AddComponentParameter(90, "Disabled", false);
                __builder.AddComponentParameter(91, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, cancel));
                __builder.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddContent(93, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageCancel"]);
                }
                ));
                __builder.AddComponentReferenceCapture(94, (__value) => { SfSaveButton = (Syncfusion.Blazor.Buttons.SfButton)__value; });
                __builder.CloseComponent();
            }
            __builder.CloseElement();

            __builder.AddMarkupContent(95, "<br>\r\n        ");

            __builder.OpenElement(96, "div");
            // AddContent renders UI_Response as encoded text, so any HTML it contains appears
            // literally instead of being interpreted.
            __builder.AddContent(97, UI_Response);

            __builder.CloseElement();

            __builder.AddMarkupContent(98, "\r\n        ");
            __builder.OpenElement(99, "div");
            __builder.AddAttribute(100, "class", "UI_Response");
            // Error text goes into its own div with the UI_Response CSS class, separate from the
            // plain response above.
            __builder.AddContent(101, UI_ErrorResponse);
            __builder.CloseElement();

        }
        // This break is outside the null check, so it is written whether or not permission data
        // exists.
        __builder.AddMarkupContent(102, "<br>");

        __builder.CloseElement();
    }
}
