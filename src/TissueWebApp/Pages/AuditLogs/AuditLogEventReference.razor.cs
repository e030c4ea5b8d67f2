/*
 * Renders the audit log event reference list as a Syncfusion grid, built by hand in
 * BuildRenderTree instead of Razor markup. A page title and heading come first. Three nested
 * layout divs then wrap an SfGrid bound to the AuditLogEventReferences collection inherited from
 * AuditLogEventReferenceBase. The grid hides the Id key column and shows four text columns, each
 * added through AddFilterColumn with its own menu filter. Paging, sorting, selection and filtering
 * are on, and no edit settings are set.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.AuditLogs
{
    [Route("/AuditLogEventReferences")]
    public class AuditLogEventReferencePage : AuditLogEventReferenceBase
    {
        [Inject]
        private NavigationManager? Navigation { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders.
        /// They must stay unique and increasing within each builder scope, so any new frame needs
        /// an unused number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Zalreto Spectrum")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");
            builder.AddMarkupContent(4, "<h3>AuditLog EventReference</h3>\r\n\r\n\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-lg-12 control-section");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "content-wrapper");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row");

            builder.OpenComponent<SfGrid<TissueServerDataAccess.Models.AuditLogEventReference>>(11);
            builder.AddComponentParameter(12, "DataSource", AuditLogEventReferences);
            // This is passed as a bool, matching the grid's parameter type.
            builder.AddComponentParameter(13, "EnableHeaderFocus", true);
            builder.AddComponentParameter(14, "AllowPaging", true);
            builder.AddComponentParameter(15, "AllowSelection", true);
            builder.AddComponentParameter(16, "AllowSorting", true);
            builder.AddComponentParameter(17, "AllowFiltering", true);
            // Height follows the viewport: in a 1080px-tall window the grid gets 1080 - 320 =
            // 760px, leaving room for the heading and surrounding layout.
            builder.AddComponentParameter(18, "Height", "calc(100vh - 320px)");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                // The grid-level Menu type gives columns a popup filter menu rather than a filter
                // bar row.
                gridBuilder.OpenComponent<GridFilterSettings>(20);
                gridBuilder.AddComponentParameter(21, "Type", FilterType.Menu);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(23);
                gridBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    // Id is the primary key the grid uses to tell rows apart, marked as identity
                    // and hidden, so rows keep a key while the column stays out of view.
                    columnsBuilder.OpenComponent<GridColumn>(25);
                    columnsBuilder.AddComponentParameter(26, "Field", "Id");
                    columnsBuilder.AddComponentParameter(27, "HeaderText", "AuditLogEventReference ID");
                    columnsBuilder.AddComponentParameter(28, "TextAlign", TextAlign.Justify);
                    columnsBuilder.AddComponentParameter(29, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(30, "IsIdentity", true);
                    columnsBuilder.AddComponentParameter(31, "Visible", false);
                    columnsBuilder.AddComponentParameter(32, "Width", "200");
                    columnsBuilder.CloseComponent();

                    // Sequences 34, 41, 48 and 55 are spaced seven apart. Each call opens its own
                    // region, so the helper's inner numbers 0 to 5 never clash across calls.
                    AddFilterColumn(columnsBuilder, 34, "AuditLogEventId");
                    AddFilterColumn(columnsBuilder, 41, "ProgramModule");
                    AddFilterColumn(columnsBuilder, 48, "EventTitle");
                    AddFilterColumn(columnsBuilder, 55, "EventDescription");
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one visible column whose header is the raw field name, so EventTitle is shown as
        /// "EventTitle". OpenRegion gives the inner frames a fresh sequence space, which lets every
        /// call reuse 0 to 5. The per-column FilterSettings repeats the Menu type set on the grid.
        /// </summary>
        private static void AddFilterColumn(RenderTreeBuilder builder, int sequence, string field)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "HeaderText", field);
            builder.AddComponentParameter(3, "TextAlign", TextAlign.Justify);
            builder.AddComponentParameter(4, "Width", "200");
            builder.AddComponentParameter(5, "FilterSettings", new FilterSettings { Type = FilterType.Menu });
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
