/*
 * Renders the import/export management page as a hand-built Blazor render tree on top of
 * ImpExComponentBase. BuildRenderTree writes a title and two status message areas, then nine outer
 * Syncfusion grids through AddTableGrid, one per table group. Each outer grid's rows expand into a
 * detail template from DetailGrid, which lists records of one model type with a checkbox column
 * and Export/Import buttons wired to inherited handlers. Column layouts come from the static
 * (Field, HeaderKey) arrays, and header text is resolved through StrRec at render time. Grid and
 * dialog instances are handed to inherited fields through reference-capture callbacks, and the
 * small helpers wrap their output in regions so callers can place them at any sequence number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq;
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.ImpEx;
[Microsoft.AspNetCore.Components.Route("/ImportExport")]
public class ImpExComponent : ImpExComponentBase
{
    /// <summary>
    /// Every visible heading except the page title, the button captions, the dialog text and the
    /// checkbox column header is looked up here by resource key. The lookup happens on each render,
    /// so the page follows the current UI culture.
    /// </summary>
    [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared.StringResources> StrRec { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }

    /// <summary>
    /// This raw style block is emitted at the very end of the tree. It gives the grid column
    /// headers full width and a coloured background. It also defines the bold-text class that
    /// AddTableGrid puts on TableName cells when boldTableName is true.
    /// </summary>
    private const string StyleMarkup =
        "<style>\r\n    .e-grid .e-gridheader .e-columnheader {\r\n        width: 100% !important;\r\n        background-color: #4CAF50 !important;\r\n    }\r\n\r\n    .bold-text {\r\n        font-weight: bold;\r\n    }\r\n\r\n    #bold-text {\r\n        font-weight: bold;\r\n    }\r\n</style>";

    /// <summary>
    /// Each Field must match a public property name of the row type given to DetailGrid, because
    /// the grid binds columns by that name. HeaderKey is a StrRec resource key. Array order is
    /// left-to-right column order, and DetailGrid appends the checkbox column after the last entry.
    /// </summary>
    private static readonly (string Field, string HeaderKey)[] EditCheckColumns =
    {
        ("EditCheckName", "ImpexEditCheckEditCheckNameTableHeader"),
        ("EditCheckType", "ImpexEditCheckEditCheckTypeTableHeader"),
        ("EditCheckConfiguration", "ImpexEditCheckEditCheckConfigurationTableHeader"),
        ("EditCheckIsErrror", "ImpexEditCheckEditIsErrorTableHeader"),
        ("EditCheckErrorMessage", "ImpexEditCheckEditCheckErrMessageTableHeader"),
        ("EditCheckAssignmentId", "ImpexEditCheckEditCheckAssignmentIdTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] FormTypeColumns =
    {
        ("FormTypeDisplayname", "ImpexFormTypeFormTypeDisplayNameTableHeader"),
        ("FormTypeNamespace", "ImpexFormTypeFormTypeNamespaceTableHeader"),
        ("FormTypeDescription", "ImpexFormTypeFormTypeDescriptionTableHeader"),
        ("SignaturesRequired", "ImpexFormTypeFormTypeSignReqTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] FormSelectionListColumns =
    {
        ("FormSelectionListGuid", "ImpexFormSelectionListFormSelectionListGuidTableHeader"),
        ("FormSelectionListName", "ImpexFormSelectionListFormSelectionListNameTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] RecordTypeColumns =
    {
        ("RecordTypeShortName", "ImpexRecordTypeRecordTypeShortnameTableHeader"),
        ("RecordTypeLongName", "ImpexRecordTypeRecordTypeLongnameTableHeader"),
        ("IsActive", "ImpexRecordTypeRecordTypeIsActiveTableHeader"),
        ("CustomGridLayout", "ImpexRecordTypeCustomgridLayoutTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] SettingsSystemColumns =
    {
        ("ConfigKey", "ImpexSettingSystemConfigKeyTableHeader"),
        ("ConfigValue", "ImpexSettingSystemConfigValueTableHeader"),
        ("ConfigType", "ImpexSettingSystemConfigTypeTableHeader"),
        ("Description", "ImpexRecordTypeDescriptionTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] UserRoleColumns =
    {
        ("RoleName", "ImpexUserRolesRoleNameTableHeader"),
        ("IsActive", "ImpexUserRolesIsActiveTableHeader"),
        ("IsDeleted", "ImpexUserRolesIsDeletedTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] UserPermissionColumns =
    {
        ("UserPermissionName", "ImpexUserPermissionsNameTableHeader"),
        ("UserPermissionDescription", "ImpexUserPermissionDescriptionTableHeader"),
        ("Active", "ImpexUserPermissionActiveTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] UserRolePermissionsAssignmentColumns =
    {
        ("RoleId", "ImpexUserPermissionsAssignmentRoleIdTableHeader"),
        ("PermissionId", "ImpexUserPermissionsAssignmentPermissionIdTableHeader"),
    };

    private static readonly (string Field, string HeaderKey)[] UserProfileColumns =
    {
        ("UserAccountId", "ImpexUserProfileUserAccountIdTableHeader"),
        ("CustomCss", "ImpexUserProfileCustomCssTableHeader"),
        ("DashboardLayoutSettings", "ImpexUserProfileLayoutSettingsTableHeader"),
    };

    /// <summary>
    /// Sequence numbers 0–34 are fixed literals, one per code position, so Blazor's diff can match
    /// frames between renders. Each AddTableGrid call takes one of these numbers and opens its own
    /// region inside it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, "Zalreto Spectrum")));
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n\r\n");
        builder.OpenElement(3, "h3");
        builder.AddContent(4, StrRec["ImportExportManagementTitle"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n<br>\r\n<br>\r\n<br>\r\n\r\n");
        // This form-row div holds both message areas and all nine grids. It closes before the
        // style markup is added.
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "form-row");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "UI_Response_darkgreen_f");
        // UI_Response and UI_ErrorResponse are read on every render, so changing them in the base
        // class and re-rendering updates the green and red message areas.
        builder.AddContent(10, UI_Response);
        builder.CloseElement();
        builder.AddMarkupContent(11, "\r\n    ");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "UI_Response_red_f");
        builder.AddContent(14, UI_ErrorResponse);
        builder.CloseElement();
        builder.AddMarkupContent(15, "\r\n\r\n    ");

        // Only the edit-check grid gets toolbar items and no filter settings, so its page settings
        // go at sequence 7. Its detail template opens the import dialog through OpenImportDialog
        // and adds ImportDialog as extra content. The other grids import directly.
        AddTableGrid(builder, 16, TableEditCheck, ToolbarItems, false, false,
            DetailGrid<TissueServerDataAccess.Models.EditCheck>(() => AllEditChecks, EditCheckColumns, grid => refEditChecks = grid,
                ExportSettingsForEditChecks, OpenImportDialog, ImportDialog),
            grid => refTablesEditCheck = grid);
        builder.AddMarkupContent(17, "\r\n    <br>\r\n    ");

        // From here on, toolbar is null, so the Toolbar parameter is left out entirely. withFilter
        // is true, so filter settings come before page settings.
        AddTableGrid(builder, 18, TableFormType, null, false, true,
            DetailGrid<TissueServerDataAccess.Models.FormType>(() => AllFormTypes, FormTypeColumns, grid => refFormTypes = grid,
                ExportSettingsForFormTypes, ImportSettingsForFormTypes),
            grid => refTables = grid);
        builder.AddMarkupContent(19, "\r\n    <br>\r\n    ");

        AddTableGrid(builder, 20, TableFormSelectionList, null, false, true,
            DetailGrid<TissueServerDataAccess.Models.FormSelectionList>(() => AllFormSelectionLists, FormSelectionListColumns, grid => refFormSelectionLists = grid,
                ExportSettingsForFormSelectionLists, ImportSettingsForFormSelectionLists),
            grid => refTables = grid);
        builder.AddMarkupContent(21, "\r\n    <br>\r\n    ");

        // Starting with record types, boldTableName is true, so the TableName cells of this grid
        // and the later ones get the bold-text class.
        AddTableGrid(builder, 22, TableRecordTypes, null, true, true,
            DetailGrid<TissueServerDataAccess.Models.RecordType>(() => AllRecordTypes, RecordTypeColumns, grid => refRecordTypes = grid,
                ExportSettingsForRecordTypes, ImportSettingsForRecordTypes),
            grid => refTables = grid);
        builder.AddMarkupContent(23, "\r\n    <br>\r\n    ");

        AddTableGrid(builder, 24, TableSettings_System, null, true, true,
            DetailGrid<TissueServerDataAccess.Models.SettingsSystem>(() => AllSettings_System, SettingsSystemColumns, grid => refSettings_System = grid,
                ExportSettingsForSettingsSystem, ImportSettingsForSettingsSystem),
            grid => refTables = grid);
        builder.AddMarkupContent(25, "\r\n    <br>\r\n    ");

        AddTableGrid(builder, 26, TableUserRoles, null, true, true,
            DetailGrid<TissueServerDataAccess.Models.UserRole>(() => AllUserRoles, UserRoleColumns, grid => refUserRoles = grid,
                ExportSettingsForUserRoles, ImportSettingsForUserRoles),
            grid => refTables = grid);
        builder.AddMarkupContent(27, "\r\n    <br>\r\n\r\n    ");

        AddTableGrid(builder, 28, TableUserPermissions, null, true, true,
            DetailGrid<TissueServerDataAccess.Models.UserPermission>(() => AllUserPermissions, UserPermissionColumns, grid => refUserPermissions = grid,
                ExportSettingsForUserPermissions, ImportSettingsForUserPermissions),
            grid => refTables = grid);
        builder.AddMarkupContent(29, "\r\n    <br>\r\n    ");

        AddTableGrid(builder, 30, TableUserRolePermissionsAssignment, null, true, true,
            DetailGrid<TissueServerDataAccess.Models.UserRolePermissionsAssignment>(() => AllUserRolesPermissionsAssignments, UserRolePermissionsAssignmentColumns, grid => refUserRolePermissionsAssignment = grid,
                ExportSettingsForUserRolePermissionsAssignment, ImportSettingsForUserRolePermissionsAssignment),
            grid => refTables = grid);
        builder.AddMarkupContent(31, "\r\n    <br>\r\n    ");

        AddTableGrid(builder, 32, TableUserProfiles, null, true, true,
            DetailGrid<TissueServerDataAccess.Models.UserProfile>(() => AllUserProfiles, UserProfileColumns, grid => refUserProfiles = grid,
                ExportSettingsForUserProfiles, ImportSettingsForUserProfiles),
            grid => refTables = grid);

        builder.CloseElement();
        builder.AddMarkupContent(33, "\r\n\r\n");
        builder.AddMarkupContent(34, StyleMarkup);
    }

    /// <summary>
    /// Builds one outer grid over a list of TableSelection rows. It shows a hidden Id key column
    /// and a TableName column, and each row expands into detailTemplate. Row expand, select and
    /// deselect events go to the inherited RowExpanded, OnRowSelected and OnRowDeselected handlers.
    /// </summary>
    private void AddTableGrid(RenderTreeBuilder builder, int sequence, IEnumerable<TableSelection> tables, object toolbar,
        bool boldTableName, bool withFilter, RenderFragment<object> detailTemplate, Action<SfGrid<TableSelection>> captureReference)
    {
        // The region lets the nested sequence numbers restart at 0 without clashing with the
        // sequence number the caller passes in.
        builder.OpenRegion(sequence);
        builder.OpenComponent<SfGrid<TableSelection>>(0);
        builder.AddComponentParameter(1, "DataSource", tables);
        if (toolbar != null)
        {
            builder.AddComponentParameter(2, "Toolbar", toolbar);
        }
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
        {
            // Two selection-settings components are emitted. This one sets checkbox and
            // persistence behaviour, and the one at sequence 8 sets single-row selection.
            grid.OpenComponent<GridSelectionSettings>(0);
            grid.AddComponentParameter(1, "CheckboxOnly", false);
            grid.AddComponentParameter(2, "PersistSelection", true);
            grid.CloseComponent();
            grid.OpenComponent<GridEvents<TableSelection>>(3);
            grid.AddComponentParameter(4, "DetailsExpanded", EventCallback.Factory.Create<DetailsExpandedEventArgs<TableSelection>>(this, RowExpanded));
            grid.AddComponentParameter(5, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<TableSelection>>(this, OnRowSelected));
            grid.AddComponentParameter(6, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<TableSelection>>(this, OnRowDeselected));
            grid.CloseComponent();
            // Page settings sit at sequence 7 without a filter and at 12 with one. Keeping a
            // separate number for each code position keeps the diff correct when the same method
            // renders both layouts.
            if (!withFilter)
            {
                AddPageSettings(grid, 7);
            }
            grid.OpenComponent<GridSelectionSettings>(8);
            grid.AddComponentParameter(9, "Type", Syncfusion.Blazor.Grids.SelectionType.Single);
            grid.AddComponentParameter(10, "Mode", Syncfusion.Blazor.Grids.SelectionMode.Row);
            grid.CloseComponent();
            if (withFilter)
            {
                AddFilterSettings(grid, 11);
                AddPageSettings(grid, 12);
            }
            grid.OpenComponent<GridColumns>(13);
            grid.AddAttribute(14, "ChildContent", (RenderFragment)(columns =>
            {
                // Id is the hidden primary key column. The grid uses it to identify rows, for
                // example when keeping a selection across pages.
                columns.OpenComponent<GridColumn>(0);
                columns.AddComponentParameter(1, "Field", "Id");
                columns.AddComponentParameter(2, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                columns.AddComponentParameter(3, "IsPrimaryKey", true);
                columns.AddComponentParameter(4, "IsIdentity", true);
                columns.AddComponentParameter(5, "Visible", false);
                columns.AddComponentParameter(6, "Width", "200");
                columns.CloseComponent();
                columns.OpenComponent<GridColumn>(7);
                columns.AddComponentParameter(8, "Field", "TableName");
                if (boldTableName)
                {
                    columns.AddComponentParameter(9, "CustomAttributes", (IDictionary<string, object>)new Dictionary<string, object> { { "class", "bold-text" } });
                }
                columns.AddComponentParameter(10, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                columns.AddComponentParameter(11, "HeaderText", StrRec["ImpexMainTableHeader"].Value);
                columns.AddComponentParameter(12, "IsPrimaryKey", false);
                columns.AddComponentParameter(13, "IsIdentity", true);
                columns.CloseComponent();
            }));
            grid.CloseComponent();
            grid.OpenComponent<GridTemplates>(15);
            // The grid calls detailTemplate with the expanded TableSelection row as its object
            // context.
            grid.AddAttribute(16, "DetailTemplate", detailTemplate);
            grid.CloseComponent();
        }));
        // The captured component arrives as object and is cast back to the concrete grid type
        // before it goes to the caller's setter.
        builder.AddComponentReferenceCapture(17, reference => captureReference((SfGrid<TableSelection>)reference));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Returns a detail template for one model type. It ignores the row context, so every expanded
    /// row of an outer grid shows the same record list. Paging, sorting, filtering and
    /// checkbox-only selection are switched on. Below the grid it renders Export and Import
    /// buttons, plus additionalContent when one is given.
    /// </summary>
    private RenderFragment<object> DetailGrid<TItem>(Func<IEnumerable<TItem>> items, (string Field, string HeaderKey)[] columns,
        Action<SfGrid<TItem>> captureReference, Func<MouseEventArgs, Task> export, Func<MouseEventArgs, Task> import,
        RenderFragment additionalContent = null)
    {
        return context => detail =>
        {
            detail.OpenComponent<SfGrid<TItem>>(0);
            // items is a delegate, so the collection is read each time the detail renders.
            // Reassigning the inherited list changes what the next expansion shows.
            detail.AddComponentParameter(1, "DataSource", items());
            detail.AddComponentParameter(2, "AllowPaging", true);
            detail.AddComponentParameter(3, "AllowSelection", true);
            detail.AddComponentParameter(4, "AllowSorting", true);
            detail.AddComponentParameter(5, "AllowFiltering", true);
            detail.AddAttribute(6, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridSelectionSettings>(0);
                grid.AddComponentParameter(1, "CheckboxOnly", true);
                grid.AddComponentParameter(2, "PersistSelection", true);
                grid.CloseComponent();
                AddFilterSettings(grid, 3);
                AddPageSettings(grid, 4);
                grid.OpenComponent<GridColumns>(5);
                grid.AddAttribute(6, "ChildContent", (RenderFragment)(gridColumns =>
                {
                    // Every loop pass reuses sequence numbers 0–3. Blazor accepts this inside a
                    // loop because all the repeated frames come from the same code position.
                    foreach (var column in columns)
                    {
                        gridColumns.OpenComponent<GridColumn>(0);
                        gridColumns.AddComponentParameter(1, "Field", column.Field);
                        gridColumns.AddComponentParameter(2, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Right);
                        gridColumns.AddComponentParameter(3, "HeaderText", StrRec[column.HeaderKey].Value);
                        gridColumns.CloseComponent();
                    }
                    // The trailing checkbox column marks records for export. Its header is a fixed
                    // literal and is not looked up through StrRec.
                    gridColumns.OpenComponent<GridColumn>(4);
                    gridColumns.AddComponentParameter(5, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                    gridColumns.AddComponentParameter(6, "Width", "50");
                    gridColumns.AddComponentParameter(7, "HeaderText", "Exportieren");
                    gridColumns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // The setter decides which inherited field receives this grid, for example
            // refEditChecks for edit checks.
            detail.AddComponentReferenceCapture(7, reference => captureReference((SfGrid<TItem>)reference));
            detail.CloseComponent();
            detail.AddMarkupContent(8, "\r\n                <br>\r\n                ");
            detail.OpenElement(9, "div");
            detail.AddAttribute(10, "class", "display_i_block");
            AddButton(detail, 11, "Export", export);
            detail.AddMarkupContent(12, "\r\n                    ");
            AddButton(detail, 13, "Import", import);
            // Only the edit-check detail passes extra content, the import dialog. For the other
            // types nothing is rendered after the Import button.
            if (additionalContent != null)
            {
                detail.AddMarkupContent(14, "\r\n                    ");
                detail.AddContent(15, additionalContent);
            }
            detail.CloseElement();
        };
    }

    /// <summary>
    /// The property builds a new fragment on every read. Its Visible parameter is taken from IsOpen
    /// at that moment, so opening or closing the dialog means changing IsOpen and re-rendering.
    /// </summary>
    private RenderFragment ImportDialog => dialog =>
    {
        dialog.OpenComponent<SfDialog>(0);
        dialog.AddComponentParameter(1, "Target", "#");
        dialog.AddComponentParameter(2, "IsModal", true);
        dialog.AddComponentParameter(3, "Visible", IsOpen);
        dialog.AddComponentParameter(4, "ShowCloseIcon", true);
        // VisibleChanged writes the dialog's visibility back to IsOpen, so closing through the
        // close icon resets it and the dialog can open again.
        dialog.AddComponentParameter(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsOpen = value; }));
        dialog.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<DialogTemplates>(0);
            content.AddAttribute(1, "Header", (RenderFragment)(header => header.AddContent(0, " Import Data ")));
            content.AddAttribute(2, "Content", (RenderFragment)(body =>
            {
                body.AddMarkupContent(0, "<p>File</p>\r\n                                ");
                body.OpenElement(1, "input");
                body.AddAttribute(2, "type", "file");
                body.AddAttribute(3, "id", "fileInput");
                // The native file input element is captured into fileInput so code in the
                // component can reach the chosen file after rendering.
                body.AddElementReferenceCapture(4, element => fileInput = element);
                body.CloseElement();
            }));
            content.CloseComponent();
            content.OpenComponent<DialogButtons>(3);
            content.AddAttribute(4, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<DialogButton>(0);
                buttons.AddComponentParameter(1, "Content", "OK");
                buttons.AddComponentParameter(2, "IsPrimary", true);
                // The OK button always calls ImportSettingsForEditChecks. This matches the only
                // detail grid that shows this dialog.
                buttons.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ImportSettingsForEditChecks));
                buttons.CloseComponent();
                buttons.OpenComponent<DialogButton>(4);
                buttons.AddComponentParameter(5, "Content", "Cancel");
                buttons.AddComponentParameter(6, "IsPrimary", false);
                buttons.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelImportDialog));
                buttons.CloseComponent();
            }));
            content.CloseComponent();
            content.OpenComponent<DialogAnimationSettings>(5);
            content.AddComponentParameter(6, "Effect", DialogEffect.Fade);
            content.CloseComponent();
        }));
        // FileInputDialog receives the SfDialog instance so the component can work with it
        // directly, in addition to the IsOpen binding.
        dialog.AddComponentReferenceCapture(7, reference => FileInputDialog = (SfDialog)reference);
        dialog.CloseComponent();
    };

    /// <summary>
    /// The EventCallback is created with this component as receiver. That makes Blazor re-render
    /// the component after the awaited click handler finishes.
    /// </summary>
    private void AddButton(RenderTreeBuilder builder, int sequence, string text, Func<MouseEventArgs, Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<SfButton>(0);
        builder.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Menu filtering gives each column header a pop-up filter menu. It is used by every detail
    /// grid and by the filtered outer grids.
    /// </summary>
    private static void AddFilterSettings(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<GridFilterSettings>(0);
        builder.AddComponentParameter(1, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Outer grids and detail grids both show 15 rows per page. Changing the value here changes all
    /// of them.
    /// </summary>
    private static void AddPageSettings(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<GridPageSettings>(0);
        builder.AddComponentParameter(1, "PageSize", 15);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
