/*
 * Declares state for a Blazor component. It holds an injected string localizer and navigation
 * manager, three string arrays of record-field identifiers, and five grouped panel collections.
 * Each collection is a list of groups, and each group is a list of nested string pairs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching;


public partial class MathingMainPage2 : ComponentBase
{
    #region [ Injected Dependencies & NavigationManager ]
    /// <summary>
    /// Blazor's dependency injection sets this after construction; default! only silences the
    /// nullable warning, so it is null until injection runs.
    /// </summary>
    [Inject] IStringLocalizer<StringResources> StrRec { get; set; } = default!;
    [Inject] NavigationManager Navigation { get; set; } = default!;
    #endregion

    #region [ Temporary Search Fields ]
    /// <summary>
    /// These arrays are public mutable fields, so any holder of the component can change their
    /// entries.
    /// </summary>
    public string[] InitSearchOp = new[]
    {
        "EmpfRecordLabel",
        "OpDateCreated",
        "OpRecordLabelText5"
    };

    public string[] InitSearchTrans = new[]
    {
        "RecordLabel",
        "DateCreated"
    };

    public string[] InitSearchMatching = new string[]
    {
        "OPRecordLabel",
        "TransplantatRecordLabel",
        "EmpfRecordLabel",
        "EmpfRecordLabelText5",
        "OpRecordLabelText5",
        "EmpfRecordLabelDate1",
        "TrRecordLabel"
    };

    // Liste der Listen (für jede Gruppe eine separate Liste)
    public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpRecipientPanelDataGrouped = new();
    /// <summary>
    /// Each pair maps a string key to an inner key/value string pair, the same shape as the
    /// recipient collection.
    /// </summary>
    public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpTransplantatPanelDataGrouped = new();
    public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpSpenderPanelDataGrouped = new();
    public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpTransplantatMedienwechselPanelDataGrouped = new();
    public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpOPPanelDataGrouped = new();
    #endregion
}
