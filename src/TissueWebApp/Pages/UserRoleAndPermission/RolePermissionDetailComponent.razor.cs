/*
 * Renders the permission checkboxes for the selected role, or a localized "no selection" message
 * while RolePermissionObjectData is null. Each entry in PermissionModelCategories becomes a card,
 * titled with the Group of its first item. The card's checkboxes come from
 * GetPermissionCategorySubItems for that group. Checkbox values are cached in CheckboxStates under
 * a role-and-claim key. Each value is filled once from GetCheckedStatus and then kept by two-way
 * binding, and clicks are also passed to CheckboxClicked3 with the clicked item.
 */
using Syncfusion.Blazor.Cards;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission;

public class RolePermissionDetailComponent : RolePermissionDetailComponentBase
{
    [Inject] private IStringLocalizer<TissueWebApp.Resources.Shared.StringResources> StrRec { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (RolePermissionObjectData != null)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "RolePermissionObjectData", RolePermissionObjectData);

            if (RolePermissionObjectData != null)
            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "style", "border-top:solid;border-color:lightgrey");
                __builder.AddMarkupContent(4, "<br><br>\r\n                ");
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "e-row");
                __builder.AddAttribute(7, "style", "border:thick;color:black");

                foreach (var permCat in RolePermissionObjectData.PermissionModelCategories)
                {
                    __builder.OpenElement(8, "div");
                    __builder.AddAttribute(9, "class", "e-col-6 e-col-sm-3");
                    __builder.AddAttribute(10, "draggable", "true");
                    __builder.AddMarkupContent(11, "<br>\r\n                            ");

                    __builder.OpenComponent<Syncfusion.Blazor.Cards.SfCard>(12);
                    __builder.AddComponentParameter(13, "style", "padding:10px; margin: 8px; min-height: 220px; box-shadow: 0 2px 4px rgba(0,0,0,0.1);");
                    __builder.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                        __builder2.OpenComponent<Syncfusion.Blazor.Cards.CardHeader>(15);
                        // First() throws on an empty sequence, so every category group must
                        // contain at least one item.
                        __builder2.AddComponentParameter(16, "Title", permCat.First().Group);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(17, "\r\n                                ");
                        __builder2.OpenComponent<Syncfusion.Blazor.Cards.CardContent>(18);
                        __builder2.AddComponentParameter(19, "EnableSeparator", true);
                        __builder2.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            // Items are looked up by group name rather than taken from permCat
                            // directly. The two sources therefore have to agree on group names.
                            foreach (var category in GetPermissionCategorySubItems(permCat.First().Group))
                            {
                                // Example: RoleId 3 with ClaimValue "A.B.C" gives the key
                                // "3_A.B.C". Including the role keeps states apart for the same
                                // claim under different roles.
                                string key = $"{category.RoleId}_{category.ClaimValue}";

                                // Initialize if not exists
                                if (!CheckboxStates.ContainsKey(key))
                                {
                                    // The state is read from GetCheckedStatus only when the key is
                                    // missing. Later changes to the underlying permissions show
                                    // only after the entry is removed from CheckboxStates.
                                    CheckboxStates[key] = GetCheckedStatus(category.RoleId, category.ClaimValue);
                                }

                                __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(21);
                                // The label is the third dot-separated part of the claim: "A.B.C"
                                // shows "C". A claim with fewer than three parts throws
                                // IndexOutOfRangeException, and any parts after the third are not
                                // shown.
                                __builder3.AddComponentParameter(22, "Label", category.ClaimValue.Split('.')[2]);
                                // The lambda captures this iteration's category. A foreach
                                // variable is fresh for each pass, so each checkbox reports its
                                // own item to CheckboxClicked3.
                                __builder3.AddComponentParameter(23, "ValueChange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, args => CheckboxClicked3(args, category)));
                                __builder3.AddComponentParameter(24, "CssClass", "custom-checkbox");
                                __builder3.AddComponentParameter(25, "Checked", (bool)CheckboxStates[key]);
                                // The binding writes the new value into CheckboxStates under this
                                // checkbox's key. That key is captured per iteration, just like
                                // category.
                                __builder3.AddComponentParameter(26, "CheckedChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>(this, __value => CheckboxStates[key] = __value, CheckboxStates[key])));
                                __builder3.AddComponentParameter(27, "CheckedExpression", (System.Linq.Expressions.Expression<System.Func<bool>>)(() => CheckboxStates[key]));
                                // Keying by role and claim lets the diff keep each checkbox
                                // instance with its permission even when the list order or length
                                // changes.
                                __builder3.SetKey(key);
                                __builder3.CloseComponent();
                                __builder3.AddMarkupContent(28, "\r\n                                        <br>");
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    ));
                    __builder.CloseComponent();

                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenElement(29, "div");
            // Shown when RolePermissionObjectData is null, before any role's permissions have been
            // loaded.
            __builder.AddContent(30, (string)((Microsoft.Extensions.Localization.IStringLocalizer)StrRec)["RolePageNoSelection"]);
            __builder.CloseElement();
        }
    }
}
