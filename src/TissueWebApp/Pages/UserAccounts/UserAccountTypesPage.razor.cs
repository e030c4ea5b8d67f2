/*
 * Shows the user account types on the "/useraccounttypes" route as a grid that pages, sorts,
 * resizes and edits rows in a dialog. Until the inherited AllUserAccountTypes list is set, only a
 * loading message is rendered. Once it is set, the grid binds to it and passes its action begin
 * and complete events to the inherited ActionBegin and ActionComplete handlers. The rendered grid
 * instance is kept in useraccounttypegrid so other members can drive it.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserAccounts;

using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;

[Route("/useraccounttypes")]
public class UserAccountTypesPage : UserAccountTypesBase
{
    /// <summary>Renders the <c>&lt;Grid&gt;</c>.</summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<h3>User Account Types</h3>");
        // Null means the data has not arrived yet. An empty list is not null, so it renders an
        // empty grid rather than the loading message.
        if (AllUserAccountTypes == null)
        {
            __builder.AddMarkupContent(1, "<p><em>Loading User Account Types...</em></p>");
        }

        else
        {
            __builder.OpenComponent<SfGrid<UserAccountType>>(2);
            __builder.AddComponentParameter(3, "DataSource", AllUserAccountTypes);
            __builder.AddComponentParameter(4, "AllowPaging", true);
            __builder.AddComponentParameter(5, "AllowSorting", true);
            // The toolbar shows whatever entries the inherited ToolbarItems holds.
            __builder.AddComponentParameter(6, "Toolbar", ToolbarItems);
            __builder.AddComponentParameter(7, "AllowResizing", true);
            // The grid height tracks the viewport minus 320 pixels, so a 1000px-tall window gives
            // a 680px grid.
            __builder.AddComponentParameter(8, "Height", "calc(100vh - 320px)");
            __builder.AddAttribute(9, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
             // Adding, editing and deleting are all enabled. Edits open in a dialog, and each
             // delete asks for confirmation first.
             __builder2.OpenComponent<GridEditSettings>(10);
             __builder2.AddComponentParameter(11, "AllowAdding", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true)));
            __builder2.AddComponentParameter(12, "AllowEditing", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true)));
            __builder2.AddComponentParameter(13, "AllowDeleting", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true)));
            __builder2.AddComponentParameter(14, "Mode", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.EditMode.Dialog)));
            __builder2.AddComponentParameter(15, "ShowDeleteConfirmDialog", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true)));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(16, "\r\n        ");
#pragma warning disable CS0618 // Type or member is obsolete
            // Both callbacks are created with this component as receiver, so Blazor re-renders the
            // page after each handler's task completes.
            __builder2.OpenComponent<GridEvents<UserAccountType>>(17);
            __builder2.AddComponentParameter(18, "OnActionBegin", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ActionEventArgs<UserAccountType>>(this, new Func<ActionEventArgs<UserAccountType>, Task>(ActionBegin)))));
            __builder2.AddComponentParameter(19, "OnActionComplete", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ActionEventArgs<UserAccountType>>(this, new Func<ActionEventArgs<UserAccountType>, Task>(ActionComplete)))));
#pragma warning restore CS0618 // Type or member is obsolete
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(20, "\r\n\r\n        ");
            __builder2.OpenComponent<GridPageSettings>(21);
            // At 20 rows per page, 45 account types show as three pages of 20, 20 and 5.
            __builder2.AddComponentParameter(22, "PageSize", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(20)));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(23, "\r\n        ");
            __builder2.OpenComponent<GridColumns>(24);
            __builder2.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<GridColumn>(26);
                __builder3.AddComponentParameter(27, "Field", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("Id")));
                __builder3.AddComponentParameter(28, "HeaderText", (
 (object)"Id"));
                __builder3.AddComponentParameter(29, "TextAlign", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.TextAlign.Justify)));
                __builder3.AddComponentParameter(30, "Width", (
 (object)"180"));
                // The Id column is hidden but marked as the primary key. The grid uses this key to
                // tell which row an edit or delete targets.
                __builder3.AddComponentParameter(31, "IsPrimaryKey", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(true)));
                __builder3.AddComponentParameter(32, "Visible", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(false)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(33, "\r\n            ");
                __builder3.OpenComponent<GridColumn>(34);
                __builder3.AddComponentParameter(35, "Field", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("AccountTypeName")));
                __builder3.AddComponentParameter(36, "HeaderText", (
 (object)"Account Type Name"));
                __builder3.AddComponentParameter(37, "TextAlign", (
 (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Syncfusion.Blazor.Grids.TextAlign.Justify)));
                __builder3.AddComponentParameter(38, "Width", (
 (object)"180"));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
            // The grid instance is stored after it renders. While the loading message shows, no
            // grid is created, and the field keeps its earlier value.
            __builder.AddComponentReferenceCapture(39, (__value) => { useraccounttypegrid = (SfGrid<UserAccountType>)__value; });
            __builder.CloseComponent();
            __builder.AddMarkupContent(40, "\r\n    <br>\r\n    <br>");
        }
    }

    /// <summary>
    /// Blazor sets these services before the component initializes, including on private
    /// properties.
    /// </summary>
    [Inject]
    private HttpClient? Http { get; set; }

    [Inject]
    private NavigationManager? Navigation { get; set; }
}
