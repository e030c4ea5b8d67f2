/*
 * Renders the statistics page at /statistics for users meeting the Statistics view policy as a
 * twelve-column, resizable Syncfusion dashboard with two panels. The wide left panel hosts
 * StatisticsComponent, and the narrow right panel hosts StatisticsDetailsComponent under a heading
 * for the contained forms. RenderFormsComponent gives both the same SelectedForms list and a
 * callback that replaces it. A change raised by either child therefore reaches both children on
 * the next render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Layouts;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Statistics
{
    [Authorize(Policy = "Permissions.Statistics.View")]
    [Route("/statistics")]
    public class StatisticsPage : ComponentBase
    {
        [Parameter] 
        public int SuppliedRecordNumber { get; set; }
        
        [Parameter] 
        public List<FormDatum> SelectedForms { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }
        
        /// <summary>
        /// Runs before the first render, so the children get an empty list rather than null when no
        /// forms were supplied.
        /// </summary>
        protected override void OnInitialized()
        {
            // Initialize empty lists if values are null
            SelectedForms ??= new List<FormDatum>();
        }

        /// <summary>
        /// Builds the tree by hand, and each call site keeps a fixed sequence number so Blazor's
        /// diffing can match frames across renders. Duplicating or reordering these numbers would
        /// disturb that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Zalreto Spectrum")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n");
            builder.AddMarkupContent(4, "<h3>Statistik</h3>\r\n<br>\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "control-section");
            builder.AddAttribute(7, "id", "target");
            builder.OpenComponent<SfDashboardLayout>(8);
            builder.AddComponentParameter(9, "Columns", 12);
            builder.AddComponentParameter(10, "AllowResizing", true);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<DashboardLayoutPanels>(12);
                layout.AddAttribute(13, "ChildContent", (RenderFragment)(panels =>
                {
                    panels.OpenComponent<DashboardLayoutPanel>(14);
                    panels.AddComponentParameter(15, "Id", "one");
                    // Panel one spans columns 0 to 7 (SizeX 8), and panel two starts at column 8
                    // with SizeX 4, so together they fill all 12 columns.
                    panels.AddComponentParameter(16, "Column", 0);
                    panels.AddComponentParameter(17, "Row", 0);
                    panels.AddComponentParameter(18, "SizeX", 8);
                    panels.AddComponentParameter(19, "SizeY", 6);
                    // An empty fragment, so panel one shows a header with no text.
                    panels.AddAttribute(20, "HeaderTemplate", (RenderFragment)(header => { }));
                    // RenderFormsComponent uses sequences 22 to 25 (base plus 0 to 3), which is
                    // why the next literal is 26.
                    panels.AddAttribute(21, "ContentTemplate", (RenderFragment)(content => RenderFormsComponent<StatisticsComponent>(content, 22)));
                    panels.CloseComponent();

                    panels.AddMarkupContent(26, "\r\n            ");

                    panels.OpenComponent<DashboardLayoutPanel>(27);
                    panels.AddComponentParameter(28, "Id", "two");
                    panels.AddComponentParameter(29, "Column", 8);
                    panels.AddComponentParameter(30, "Row", 0);
                    panels.AddComponentParameter(31, "SizeX", 4);
                    panels.AddComponentParameter(32, "SizeY", 6);
                    panels.AddAttribute(33, "HeaderTemplate", (RenderFragment)(header => header.AddContent(34, "Enthaltene Formulare:")));
                    // This call uses sequences 36 to 39, so the markup after the layout continues
                    // at 40.
                    panels.AddAttribute(35, "ContentTemplate", (RenderFragment)(content => RenderFormsComponent<StatisticsDetailsComponent>(content, 36)));
                    panels.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(40, "\r\n\r\n");
            // These rules style the dashboard's panel header and content classes so that panel
            // content gets a margin and full height.
            builder.AddMarkupContent(41, "<style>\r\n    .e-panel-header {\r\n        background-color: rgba(0, 0, 0, .1);\r\n        text-align: left;\r\n    }\r\n\r\n    .e-panel-content {\r\n        /* text-align: center; */\r\n        margin: 10px;\r\n        height: 100%;\r\n        overflow: visible;\r\n    }\r\n</style>");
        }

        /// <summary>
        /// Wraps the component in a div and passes the FormData and FormDataChanged pair.
        /// TComponent must declare parameters with exactly these names, or Blazor rejects the
        /// unknown parameter at render time.
        /// </summary>
        private void RenderFormsComponent<TComponent>(RenderTreeBuilder builder, int sequence) where TComponent : IComponent
        {
            builder.OpenElement(sequence, "div");
            builder.OpenComponent<TComponent>(sequence + 1);
            builder.AddComponentParameter(sequence + 2, "FormData", SelectedForms);
            // Replaces the page's reference with the list the child sends back. Because the
            // callback's receiver is this page, the page re-renders afterwards and both panels
            // receive the new list.
            builder.AddComponentParameter(sequence + 3, "FormDataChanged",
                EventCallback.Factory.Create<List<FormDatum>>(this, value => SelectedForms = value));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
