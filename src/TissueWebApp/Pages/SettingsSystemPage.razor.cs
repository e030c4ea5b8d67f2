/*
 * Shows system configuration entries in a Syncfusion grid that lets users edit existing rows in a
 * dialog. SettingsSystems, ToolbarItems, the ActionBegin and ActionComplete handlers and the
 * Settingsgrid field are inherited from SettingsSystemBase; this class builds only the markup.
 * While SettingsSystems is null, the page renders a localized heading plus a loading line and
 * stops. Column headers are fixed German texts, and each column's editing right is passed to
 * AddFilterColumn.
 */
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.Grids;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    [Route("/settings-system")]
    public class SettingsSystemPage : SettingsSystemBase
    {
        [Inject]
        private IStringLocalizer<StringResources> StrRec { get; set; }

        [Inject]
        private NavigationManager? Navigation { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h3");
            // The heading is looked up under SystemSettingsPageSysSettings. IStringLocalizer
            // returns the key itself when no resource matches, so a missing entry shows the key
            // instead of throwing.
            builder.AddContent(1, StrRec["SystemSettingsPageSysSettings"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(2, "\r\n<br>");
            // Returning early skips the grid and its reference capture, so Settingsgrid is not
            // assigned on this render. The grid appears only on a render after SettingsSystems is
            // set.
            if (SettingsSystems == null)
            {
                builder.OpenElement(3, "p");
                builder.OpenElement(4, "em");
                builder.AddContent(5, "Lade ");
                builder.AddContent(6, StrRec["SystemSettingsPageSysSettings"].Value);
                builder.AddContent(7, "...");
                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            builder.OpenComponent<SfGrid<SettingsSystem>>(8);
            builder.AddComponentParameter(9, "DataSource", SettingsSystems);
            builder.AddComponentParameter(10, "AllowPaging", true);
            builder.AddComponentParameter(11, "AllowSorting", true);
            builder.AddComponentParameter(12, "Toolbar", ToolbarItems);
            builder.AddComponentParameter(13, "AllowFiltering", true);
            builder.AddComponentParameter(14, "Height", "calc(100vh - 320px)");
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                // Editing happens in a dialog. Adding and deleting are off, so rows can be changed
                // through this grid but not created or removed.
                gridBuilder.OpenComponent<GridEditSettings>(16);
                gridBuilder.AddComponentParameter(17, "AllowAdding", false);
                gridBuilder.AddComponentParameter(18, "AllowEditing", true);
                gridBuilder.AddComponentParameter(19, "AllowDeleting", false);
                gridBuilder.AddComponentParameter(20, "Mode", EditMode.Dialog);
                gridBuilder.AddComponentParameter(21, "ShowDeleteConfirmDialog", true);
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridEvents<SettingsSystem>>(23);
                // Creating the callbacks with this as the receiver makes Blazor re-render this
                // page after ActionBegin or ActionComplete runs.
                gridBuilder.AddComponentParameter(24, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<SettingsSystem>>(this, ActionBegin));
                gridBuilder.AddComponentParameter(25, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<SettingsSystem>>(this, ActionComplete));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<GridColumns>(27);
                gridBuilder.AddAttribute(28, "ChildContent", (RenderFragment)(columnsBuilder =>
                {
                    // SystemConfigId is the hidden identity key by which the grid tells rows apart
                    // when applying edits.
                    columnsBuilder.OpenComponent<GridColumn>(29);
                    columnsBuilder.AddComponentParameter(30, "Field", "SystemConfigId");
                    columnsBuilder.AddComponentParameter(31, "HeaderText", "SystemConfig ID");
                    columnsBuilder.AddComponentParameter(32, "TextAlign", TextAlign.Justify);
                    columnsBuilder.AddComponentParameter(33, "IsPrimaryKey", true);
                    columnsBuilder.AddComponentParameter(34, "IsIdentity", true);
                    columnsBuilder.AddComponentParameter(35, "Visible", false);
                    columnsBuilder.CloseComponent();

                    // Passing false locks a column in the edit dialog and true allows editing.
                    // Null, as for ConfigValue, leaves the grid's own default. The region
                    // sequences from 37 to 78 only need to rise; their uneven gaps carry no
                    // meaning.
                    AddFilterColumn(columnsBuilder, 37, "ConfigKey", "Schlüssel", false);
                    AddFilterColumn(columnsBuilder, 44, "ConfigValue", "Wert", null);
                    AddFilterColumn(columnsBuilder, 50, "ConfigType", "Datentyp", false);
                    AddFilterColumn(columnsBuilder, 57, "SettingsGroup", "Gruppe", false);
                    AddFilterColumn(columnsBuilder, 64, "SettingsCategory", "Kategorie", false);
                    AddFilterColumn(columnsBuilder, 71, "Description", "Beschreibung", true);
                    AddFilterColumn(columnsBuilder, 78, "ServerOnlySetting", "Nur Server", true);
                }));
                gridBuilder.CloseComponent();
            }));
            // The reference capture has to follow all of the grid's parameters and child content.
            // It stores the live SfGrid instance in Settingsgrid for use outside rendering.
            builder.AddComponentReferenceCapture(84, gridReference => Settingsgrid = (SfGrid<SettingsSystem>)gridReference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers are local inside the region. Skipping 3 when allowEditing is null still
        /// leaves them increasing, so every call's frames can be matched between renders.
        /// </summary>
        private static void AddFilterColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, bool? allowEditing)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "HeaderText", headerText);
            if (allowEditing.HasValue)
            {
                builder.AddComponentParameter(3, "AllowEditing", allowEditing.Value);
            }
            builder.AddComponentParameter(4, "TextAlign", TextAlign.Justify);
            builder.AddComponentParameter(5, "FilterSettings", new FilterSettings { Type = FilterType.Menu });
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
