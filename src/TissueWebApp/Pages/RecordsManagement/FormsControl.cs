/*
 * Turns a form description into panels of labelled inputs and selection lists, keeps the entered
 * values per panel and field Id, and serializes them back to JSON. OnParametersSet parses the XML
 * and the stored JSON only when FormDescription or SelectedForm is a different object than last
 * time, so re-renders by the parent keep what the user typed. BuildRenderTree draws from panels
 * and values, and each input's change handler writes straight into values, which GetFormData
 * reads. panels, panelNames and values stay index-aligned, one entry per Panel node.
 */
using System.Xml;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Newtonsoft.Json.Linq;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// Renders a form from its FormTypeDescription XML (Form/Page/Panel/Prompt with Id, Type,
    /// SelectionListId and the question text) filled from SelectedForm's JSON. GetFormData returns
    /// the entries as {"panels":[{"PanelName": its PanelId, field: value, …} per panel]}. Q and S beside a field raise
    /// QButtonPressed / SButtonPressed with the field's Id.
    /// </summary>
    public class FormsControl : ComponentBase
    {
        [Parameter] public XmlDocument FormDescription { get; set; }
        [Parameter] public FormType FormType { get; set; }
        [Parameter] public List<FormSelectionList> FormSelectionLists { get; set; }
        [Parameter] public List<FormSelectionListItem> FormSelectionListItems { get; set; }
        [Parameter] public List<SdvCheckStatus> SdvCheckStatus { get; set; }
        [Parameter] public EventCallback<string> QButtonPressed { get; set; }
        [Parameter] public EventCallback<string> SButtonPressed { get; set; }
        [Parameter] public bool FormisEditable { get; set; } = true;
        [Parameter] public FormDatum SelectedForm { get; set; }

        /// <summary>
        /// One list per Panel node in document order; each prompt keeps its Id, lower-cased Type,
        /// label text and selection list id.
        /// </summary>
        private List<List<(string Id, string Type, string Question, string ListId)>> panels = new();
        /// <summary>
        /// Entered values, indexed like panels: per panel a map from prompt Id to its current
        /// string, which loading sets to a stored value or "".
        /// </summary>
        private List<Dictionary<string, string>> values = new();
        private List<string> panelNames = new();
        /// <summary>
        /// The FormDescription and SelectedForm objects the current panels were built from,
        /// compared by reference.
        /// </summary>
        private object loadedDescription, loadedForm;

        protected override void OnParametersSet()
        {
            if (ReferenceEquals(loadedDescription, FormDescription) && ReferenceEquals(loadedForm, SelectedForm))
                return;
            loadedDescription = FormDescription;
            loadedForm = SelectedForm;
            panels = new();
            panelNames = new();
            foreach (XmlNode panel in FormDescription?.SelectNodes("Form/Page/Panel")?.Cast<XmlNode>() ?? Enumerable.Empty<XmlNode>())
            {
                panelNames.Add(Text(panel, "PanelId"));
                // Type is lower-cased so BuildRenderTree can compare it with "selection", "date"
                // and "number"; the label falls back from Question to Text to the Id itself.
                // Prompt Ids must be unique within a panel, since ToDictionary below throws on a
                // repeated key.
                panels.Add(panel.SelectNodes("Prompt").Cast<XmlNode>().Select(p => (Text(p, "Id"), Text(p, "Type")?.ToLower(),
                    Text(p, "Question") ?? Text(p, "Text") ?? Text(p, "Id"), Text(p, "SelectionListId"))).ToList());
            }
            // Stored values are matched to panels by their position in the "panels" array, not by
            // PanelName; a missing or empty FormDataJson gives no stored values.
            var stored = string.IsNullOrEmpty(SelectedForm?.FormDataJson) ? null : JObject.Parse(SelectedForm.FormDataJson)["panels"] as JArray;
            // Example: stored [{"A":"5"}] and two panels with field A each give values[0]["A"] =
            // "5" and values[1]["A"] = "", because index 1 is past stored.Count.
            values = panels.Select((p, i) => p.ToDictionary(f => f.Id, f => (stored != null && i < stored.Count ? stored[i][f.Id]?.ToString() : null) ?? "")).ToList();
        }

        /// <summary>
        /// Inner text of the named child element, or null when the node has no such child.
        /// </summary>
        private static string Text(XmlNode node, string name) => node.SelectSingleNode(name)?.InnerText;

        public Task<string> GetFormData()
        {
            // Each panel becomes one object: PanelName first when the panel declared a PanelId,
            // then its fields in dictionary order. Example: panel "P1" with A = "5" gives
            // {"panels":[{"PanelName":"P1","A":"5"}]}; a panel without PanelId gives just
            // {"A":"5"}.
            var json = new JObject { ["panels"] = new JArray(values.Select((v, i) => new JObject(
                (panelNames[i] == null ? v : v.Prepend(new("PanelName", panelNames[i]))).Select(kv => new JProperty(kv.Key, kv.Value))))) };
            return Task.FromResult(json.ToString(Newtonsoft.Json.Formatting.None));
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "formsControl");
            for (int i = 0; i < panels.Count; i++)
            {
                builder.OpenElement(2, "fieldset");
                foreach (var field in panels[i])
                {
                    // panelValues and id are captured anew for each prompt, so each change handler
                    // writes to its own entry in values.
                    var panelValues = values[i];
                    string id = field.Id;
                    builder.OpenElement(3, "div");
                    builder.AddAttribute(4, "class", "formsControlPrompt");
                    builder.OpenElement(5, "label");
                    builder.AddAttribute(6, "for", "fc_" + id);
                    builder.AddContent(7, field.Question);
                    builder.CloseElement();
                    if (field.Type == "selection")
                    {
                        // The list is found by comparing its GUID text with SelectionListId
                        // case-insensitively; without a match only the empty option is offered.
                        var list = FormSelectionLists?.FirstOrDefault(l => l.FormSelectionListGuid.ToString().Equals(field.ListId, StringComparison.OrdinalIgnoreCase));
                        builder.OpenElement(8, "select");
                        builder.AddAttribute(9, "id", "fc_" + id);
                        builder.AddAttribute(10, "disabled", !FormisEditable);
                        builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => panelValues[id] = e.Value?.ToString()));
                        builder.OpenElement(12, "option");
                        builder.AddAttribute(13, "value", "");
                        builder.CloseElement();
                        foreach (var item in FormSelectionListItems?.Where(it => list != null && it.FormSelectionListId == list.Id) ?? Enumerable.Empty<FormSelectionListItem>())
                        {
                            builder.OpenElement(14, "option");
                            builder.AddAttribute(15, "value", item.FormSelectionListItemValue.ToString());
                            // The option whose value equals the stored string is marked selected;
                            // a stored value that matches no item leaves the empty first option
                            // shown.
                            builder.AddAttribute(16, "selected", panelValues[id] == item.FormSelectionListItemValue.ToString());
                            builder.AddContent(17, item.FormSelectionListItemText);
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(18, "input");
                        builder.AddAttribute(19, "id", "fc_" + id);
                        // Only date and number map to their HTML input types; any other prompt
                        // type, including a missing one, renders as a text box.
                        builder.AddAttribute(20, "type", field.Type == "date" ? "date" : field.Type == "number" ? "number" : "text");
                        builder.AddAttribute(21, "value", panelValues[id]);
                        // Select elements ignore readonly, which is why the select above is
                        // switched with disabled instead.
                        builder.AddAttribute(22, "readonly", !FormisEditable);
                        builder.AddAttribute(23, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => panelValues[id] = e.Value?.ToString()));
                        builder.CloseElement();
                    }
                    // The Q and S buttons appear only when SelectedForm is set; otherwise each
                    // prompt shows just its label and field.
                    if (SelectedForm != null)
                    {
                        builder.OpenElement(24, "button");
                        builder.AddAttribute(25, "type", "button");
                        builder.AddAttribute(26, "class", "formsControlQ");
                        builder.AddAttribute(27, "onclick", EventCallback.Factory.Create(this, () => QButtonPressed.InvokeAsync(id)));
                        builder.AddContent(28, "Q");
                        builder.CloseElement();
                        builder.OpenElement(29, "button");
                        builder.AddAttribute(30, "type", "button");
                        // S is drawn as checked when any status entry for this field Id has
                        // Checked set; the same test picks the button text below.
                        builder.AddAttribute(31, "class", SdvCheckStatus?.Any(s => s.FieldName == id && s.Checked) == true ? "formsControlS checked" : "formsControlS");
                        builder.AddAttribute(32, "onclick", EventCallback.Factory.Create(this, () => SButtonPressed.InvokeAsync(id)));
                        builder.AddContent(33, SdvCheckStatus?.Any(s => s.FieldName == id && s.Checked) == true ? "S ✓" : "S");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
