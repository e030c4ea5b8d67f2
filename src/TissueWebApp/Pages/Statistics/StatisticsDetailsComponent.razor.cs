/*
 * Builds the statistics details view directly in code instead of Razor markup. If FormData has
 * entries, it shows a Syncfusion grid of FormDatum rows with paging, sorting, menu filtering and
 * checkbox selection, followed by a status line and an export button. If FormData is empty, it
 * shows a placeholder text, and if FormData is null, it shows only an empty div. FormData,
 * ExportResponseMessage, GetFormPanelNames and ExportForms come from the base class, and the
 * rendered grid instance is stored back into its FormGrid property.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Statistics
{
    using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Mvc;
    using Syncfusion.Blazor.Grids;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Text.Json;

    // Code-behind, erweitertes Teil des Komponenenten "StatisticsDetails"
    public class StatisticsDetailsComponent : StatisticsDetailsComponentBase
    {
        
        /// <summary>
        /// Filled in by Blazor dependency injection when the component is created.
        /// </summary>
        [Inject] NavigationManager Navigation { get; set; }

        /// <summary>
        /// Runs on every render. The integer arguments are sequence numbers that Blazor uses to
        /// diff one render against the next, so each call site keeps a fixed number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "FormData", FormData);
            // Chooses one of three outputs: a non-empty list gets the grid, an empty list gets the
            // placeholder, and null leaves the outer div empty.
            if (FormData != null && FormData.Count > 0)
            {
                builder.OpenComponent<SfGrid<FormDatum>>(2);
                builder.AddComponentParameter(3, "DataSource", (IEnumerable<FormDatum>)FormData);
                builder.AddComponentParameter(4, "AllowPaging", true);
                builder.AddComponentParameter(5, "AllowSelection", true);
                builder.AddComponentParameter(6, "AllowSorting", true);
                builder.AddComponentParameter(7, "AllowFiltering", true);
                // This fragment renders inside the grid and carries its filter, selection and page
                // settings plus the column definitions.
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<GridFilterSettings>(9);
                    gridBuilder.AddComponentParameter(10, "Type", FilterType.Menu);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridSelectionSettings>(12);
                    // With CheckboxOnly set, rows are selected only through the checkbox column
                    // defined below, and PersistSelection asks the grid to keep ticks when the
                    // user changes pages.
                    gridBuilder.AddComponentParameter(13, "CheckboxOnly", true);
                    gridBuilder.AddComponentParameter(14, "PersistSelection", true);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridPageSettings>(16);
                    // Ten rows per page, so 25 forms show as three pages.
                    gridBuilder.AddComponentParameter(17, "PageSize", 10);
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<GridColumns>(19);
                    gridBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(columnsBuilder =>
                    {
                        columnsBuilder.OpenComponent<GridColumn>(21);
                        // The column is bound to FormInstanceGuid for sorting and filtering, but
                        // the template below shows the panel names for that id instead of the
                        // GUID, blocking on the task's Result.
                        columnsBuilder.AddComponentParameter(22, "Field", "FormInstanceGuid");
                        columnsBuilder.AddComponentParameter(23, "TextAlign", TextAlign.Right);
                        columnsBuilder.AddComponentParameter(24, "HeaderText", "Formularname");
                        columnsBuilder.AddAttribute(25, "Template", (RenderFragment<object>)(context => templateBuilder =>
                        {
                            // The template context is the row object; "as" yields null if it is
                            // not a FormDatum.
                            var formDatum = context as FormDatum;
                            templateBuilder.OpenElement(26, "div");
                            templateBuilder.AddContent(27, GetFormPanelNames(formDatum.FormInstanceGuid).Result);
                            templateBuilder.CloseElement();
                        }));
                        columnsBuilder.AddAttribute(28, "FilterItemTemplate", (RenderFragment<object>)(context => templateBuilder =>
                        {
                            var filterContext = context as FilterItemTemplateContext;
                            templateBuilder.OpenElement(29, "div");
                            // The filter value is turned into a string and parsed back to a Guid,
                            // so a value that is not a GUID string makes Guid.Parse throw a
                            // FormatException.
                            templateBuilder.AddContent(30, GetFormPanelNames(Guid.Parse(filterContext.Value.ToString())).Result);
                            templateBuilder.CloseElement();
                        }));
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(32);
                        columnsBuilder.AddComponentParameter(33, "Field", "DateCreated");
                        columnsBuilder.AddComponentParameter(34, "TextAlign", TextAlign.Right);
                        columnsBuilder.AddComponentParameter(35, "HeaderText", "Erstellungsdatum");
                        columnsBuilder.CloseComponent();

                        columnsBuilder.OpenComponent<GridColumn>(37);
                        columnsBuilder.AddComponentParameter(38, "Type", ColumnType.CheckBox);
                        columnsBuilder.AddComponentParameter(39, "Width", "50");
                        columnsBuilder.AddComponentParameter(40, "HeaderText", "Exportieren");
                        columnsBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }));
                // Blazor sets the captured reference after the grid has rendered, so FormGrid is
                // not yet assigned while this method first runs.
                builder.AddComponentReferenceCapture(41, value => FormGrid = (SfGrid<FormDatum>)value);
                builder.CloseComponent();

                builder.AddMarkupContent(42, "\r\n        <br>\r\n        ");
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "UI_Response");
                builder.AddContent(45, ExportResponseMessage);
                builder.CloseElement();
                // Exports the ticked forms; ExportResponseMessage above tells the outcome.
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "id", "ExportForms");
                // Passing this as the receiver makes the component re-render when ExportForms
                // completes.
                builder.AddAttribute(49, "onclick", EventCallback.Factory.Create(this, ExportForms));
                builder.AddContent(50, "Formulare exportieren");
                builder.CloseElement();
            }
            else if (FormData != null)
            {
                // Shown only for a non-null list with no entries.
                builder.AddMarkupContent(46, "<div class=\"col-lg-12 control-section\" style=\"top:500px;\"><div class=\"content-wrapper\"><div class=\"row\">\r\n                    Es wurden noch keine Daten eingetragen.\r\n                </div></div></div>");
            }
            // Closes the outer div opened at the start, whichever branch ran.
            builder.CloseElement();
        }
    }
}
