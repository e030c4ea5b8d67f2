/*
 * Renders the page at /user-permissions: a page title, a heading, and a Syncfusion data grid of
 * UserPermission records inside three nested layout divs. The grid reads its rows from
 * UserPermissions and its toolbar from ToolbarItems, both supplied by UserPermissionBase. Add,
 * edit and delete are enabled in dialog mode. The grid's action-begin and action-complete events
 * are routed to ActionBeginHandlerAsync and ActionCompleteHandlerAsync, so changes made in the
 * grid reach the base class through those two handlers. Four columns are declared, and the id
 * column is the hidden key.
 */
#pragma warning disable 219, 612
#nullable disable
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission
{
    #line hidden
    using System;
    using Microsoft.AspNetCore.Components;
#nullable restore
using Microsoft.AspNetCore.Components;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore
using System.Net.Http.Json;

#line default
#line hidden
#nullable disable
#nullable restore
using System.Net.Http.Headers;

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore

#line default
#line hidden
#nullable disable
#nullable restore
using Syncfusion.Blazor.Grids;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The router matches this template to the page. The component inherits its data, toolbar and
    /// event handlers from UserPermissionBase, so the markup below binds only to members that the
    /// base class exposes.
    /// </summary>
    [Microsoft.AspNetCore.Components.RouteAttribute("/user-permissions")]
    public class UserPermissionPage : UserPermissionBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Every OpenElement or OpenComponent is paired with a later CloseElement or CloseComponent
        /// in strict nesting order, and an unmatched pair corrupts the tree. The integer passed to
        /// each call is a fixed sequence number that the renderer uses to match frames between
        /// renders. New frames need numbers that keep the source order increasing and unique within
        /// this method.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // PageTitle sets the browser document title from its ChildContent fragment. The
            // component is closed immediately after that fragment is attached.
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Web.PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(2, "Zalreto Spectrum");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n");
            // AddMarkupContent inserts its string as raw HTML rather than escaped text, so the
            // heading tags render as real elements.
            __builder.AddMarkupContent(4, "<h3>User Permissions</h3>\r\n\r\n\r\n\r\n");
            // The three nested divs opened here are closed by the three CloseElement calls at the
            // end of the method, after the grid component has been closed.
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "col-lg-12 control-section");
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "content-wrapper");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "row");
            // The grid's type argument is UserPermission, so the Field strings given to the
            // columns below must match property names on that type. A misspelt field yields an
            // empty column rather than a compile error.
            __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserPermission>>(11);
            // UserPermissions is read again on every render. When the base class assigns a new
            // collection and the page re-renders, the grid receives that new collection as its
            // data source.
            __builder.AddComponentParameter(12, "DataSource", (object)(
#nullable restore
                                                          UserPermissions

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(13, "EnableHeaderFocus", (object)(
#nullable restore
                                                   true

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(14, "AllowPaging", (object)(
#nullable restore
                                                true

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(15, "AllowSelection", (object)(
#nullable restore
                                                    true

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(16, "AllowSorting", (object)(
#nullable restore
                                                 true

#line default
#line hidden
#nullable disable
            ));
            __builder.AddComponentParameter(17, "AllowFiltering", (object)(
#nullable restore
                                                   true

#line default
#line hidden
#nullable disable
            ));
            // The toolbar shows whatever ToolbarItems holds. The add, edit and delete permissions
            // set in the edit settings further down control which of those actions the grid will
            // carry out.
            __builder.AddComponentParameter(18, "Toolbar", (object)(
#nullable restore
                                              ToolbarItems

#line default
#line hidden
#nullable disable
            ));
            // The height is a CSS calc relative to the viewport. For example, a viewport 1080px
            // tall gives a grid 760px tall, and the grid's own scrolling handles the rows beyond
            // that.
            __builder.AddComponentParameter(19, "Height", (object)(
#nullable restore
                                           "calc(100vh - 320px)"

#line default
#line hidden
#nullable disable
            ));
            // The grid's child content holds configuration components rather than visible markup:
            // event bindings, filter settings, edit settings and the column list. The grid reads
            // them as settings for itself.
            __builder.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEvents<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserPermission>>(21);
                // EventCallback.Factory.Create binds the handler with this page as the receiver,
                // so the page is re-rendered after the handler's task completes. Action-begin is
                // raised before the grid applies an action such as saving or deleting a record.
                __builder2.AddComponentParameter(22, "OnActionBegin", (object)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserPermission>>(this, 
#nullable restore
                                       ActionBeginHandlerAsync

#line default
#line hidden
#nullable disable
                )));
                // Action-complete is raised after the grid has finished the action. Work that
                // depends on the finished change therefore belongs in ActionCompleteHandlerAsync
                // rather than in the begin handler.
                __builder2.AddComponentParameter(23, "OnActionComplete", (object)(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Grids.ActionEventArgs<global::PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.UserPermission>>(this, 
#nullable restore
                                          ActionCompleteHandlerAsync

#line default
#line hidden
#nullable disable
                )));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(24, "\r\n                ");
                // Sets the Excel-style filter menu as the default for the whole grid. It takes
                // effect because filtering is enabled on the grid itself.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridFilterSettings>(25);
                __builder2.AddComponentParameter(26, "Type", (object)(
#nullable restore
                                   FilterType.Excel

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(27, "\r\n                ");
                // Dialog mode opens add and edit forms in a popup built from the columns, instead
                // of editing cells inline.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridEditSettings>(28);
                __builder2.AddComponentParameter(29, "AllowAdding", (object)(
#nullable restore
                                   true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(30, "AllowEditing", (object)(
#nullable restore
                                    true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(31, "AllowDeleting", (object)(
#nullable restore
                                     true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(32, "Mode", (object)(
#nullable restore
                              EditMode.Dialog

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(33, "\r\n                ");
                __builder2.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumns>(34);
                __builder2.AddAttribute(35, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // This column is the primary key, which the grid uses to identify the row
                    // being edited or deleted. IsIdentity marks the value as one the grid does not
                    // expect the user to enter when adding a row. The column is hidden, but it
                    // stays in the model so the key still travels with each record.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(36);
                    __builder3.AddComponentParameter(37, "Field", (object)(
#nullable restore
                                          "UserPermissionsId"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(38, "HeaderText", (object)(
#nullable restore
                                               "UserPermissionsId"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(39, "TextAlign", (object)(
#nullable restore
                                         TextAlign.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(40, "IsPrimaryKey", (object)(
#nullable restore
                                           true

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(41, "IsIdentity", (object)(
#nullable restore
                                        true

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(42, "Visible", (object)(
#nullable restore
                                      false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(43, "Width", (object)(
#nullable restore
                                   "200"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(44, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(45);
                    __builder3.AddComponentParameter(46, "Field", (object)(
#nullable restore
                                          "UserPermissionName"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(47, "HeaderText", (object)(
#nullable restore
                                               "UserPermission Name"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(48, "TextAlign", (object)(
#nullable restore
                                         TextAlign.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(49, "Width", (object)(
#nullable restore
                                   "200"

#line default
#line hidden
#nullable disable
                    ));
                    // Each render builds a new FilterSettings instance for this column, repeating
                    // the Excel filter type set for the whole grid.
                    __builder3.AddComponentParameter(50, "FilterSettings", (object)(
#nullable restore
                                                    new FilterSettings() { Type = FilterType.Excel }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(51, "\r\n                    ");
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(52);
                    __builder3.AddComponentParameter(53, "Field", (object)(
#nullable restore
                                          "UserPermissionDescription"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(54, "HeaderText", (object)(
#nullable restore
                                               "UserPermission Description"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(55, "TextAlign", (object)(
#nullable restore
                                         TextAlign.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(56, "Width", (object)(
#nullable restore
                                   "200"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(57, "FilterSettings", (object)(
#nullable restore
                                                    new FilterSettings() { Type = FilterType.Excel }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(58, "\r\n                    ");
                    // Binds the Active property of UserPermission. Filtering on this column uses
                    // the same Excel-style menu as the other visible columns.
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Grids.GridColumn>(59);
                    __builder3.AddComponentParameter(60, "Field", (object)(
#nullable restore
                                          "Active"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(61, "HeaderText", (object)(
#nullable restore
                                               "UserPermission Active"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(62, "TextAlign", (object)(
#nullable restore
                                         TextAlign.Center

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(63, "Width", (object)(
#nullable restore
                                   "200"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(64, "FilterSettings", (object)(
#nullable restore
                                                    new FilterSettings() { Type = FilterType.Excel }

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        #pragma warning restore 1998

        /// <summary>
        /// The value is injected by dependency injection before the component's initialisation
        /// methods run. The default! initialiser only satisfies nullable analysis and is replaced
        /// when the service is injected.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager Navigation { get; set; } = default!;
    }
}
#pragma warning restore 1591
