/*
 * Builds the inventory menu's generic Syncfusion components into a RenderTreeBuilder, so the
 * component's type argument can be inferred from the values passed in. Each helper opens its
 * component, adds every attribute under the sequence number passed next to it, and closes the
 * component. The caller's numbers therefore set the frame order in the render tree.
 * CreateSfCheckBox_2 forwards to CreateSfCheckBox_1, so both checkboxes share one body.
 */
namespace __Blazor.PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement.SupplyInventoryMenuComponent
{
    #pragma warning disable 1591
    /// <summary>
    /// The generic helpers the checked-in Razor output of SupplyInventoryMenuComponent calls (the
    /// Razor compiler puts them at the end of the generated file; they were missing there). The
    /// grid's attributes follow the order of the same grid in SupplyTransactionsComponent.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Each __argN is added under its __seqN. Blazor's diffing matches frames by these numbers,
        /// so they must stay the same from one render to the next.
        /// </summary>
        public static void CreateSfGrid_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Double __arg0, int __seq1, global::System.Collections.Generic.List<global::System.String> __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::Syncfusion.Blazor.Data.Query __arg3, int __seq4, global::System.Boolean __arg4, int __seq5, global::System.Collections.Generic.IEnumerable<TValue> __arg5, int __seq6, global::System.String __arg6, int __seq7, global::System.Boolean __arg7, int __seq8, global::System.Boolean __arg8, int __seq9, global::System.Boolean __arg9, int __seq10, global::System.Boolean __arg10, int __seq11, global::Microsoft.AspNetCore.Components.RenderFragment __arg11, int __seq12, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<TValue>> __arg12)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<TValue>>(seq);
        __builder.AddAttribute(__seq0, "RowHeight", __arg0);
        __builder.AddAttribute(__seq1, "Toolbar", __arg1);
        __builder.AddAttribute(__seq2, "AllowExcelExport", __arg2);
        __builder.AddAttribute(__seq3, "Query", __arg3);
        __builder.AddAttribute(__seq4, "AllowSorting", __arg4);
        __builder.AddAttribute(__seq5, "DataSource", __arg5);
        __builder.AddAttribute(__seq6, "ID", __arg6);
        __builder.AddAttribute(__seq7, "AllowFiltering", __arg7);
        __builder.AddAttribute(__seq8, "AllowGrouping", __arg8);
        __builder.AddAttribute(__seq9, "AllowPaging", __arg9);
        __builder.AddAttribute(__seq10, "AllowSelection", __arg10);
        __builder.AddAttribute(__seq11, "ChildContent", __arg11);
        // The captured component is cast back to SfGrid<TValue> and passed to __arg12, the
        // callback that stores the grid reference for later calls such as searching or clearing
        // filters.
        __builder.AddComponentReferenceCapture(__seq12, (__value) => __arg12((global::Syncfusion.Blazor.Grids.SfGrid<TValue>)__value));
        __builder.CloseComponent();
        }

        /// <summary>The "reusable" box: always ticked and disabled; "bool?" goes in as an unmatched attribute.</summary>
        public static void CreateSfCheckBox_1<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::System.Boolean __arg2)
        {
        // TChecked gives the value type of Checked; Disabled takes the plain bool passed in.
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddAttribute(__seq0, "TChecked", __arg0);
        __builder.AddAttribute(__seq1, "Checked", __arg1);
        __builder.AddAttribute(__seq2, "Disabled", __arg2);
        __builder.CloseComponent();
        }

        /// <summary>
        /// Has the same parameters as CreateSfCheckBox_1, so the second checkbox is rendered by
        /// identical code.
        /// </summary>
        public static void CreateSfCheckBox_2<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::System.Boolean __arg2) =>
            CreateSfCheckBox_1(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2);
    }
    #pragma warning restore 1591
}
