/*
 * Plain data holders for a form-type editor: pages hold panels, panels hold prompt elements, page
 * and panel links are string ids, and the editor's mode is kept as separate flags.
 */
using System.Collections.Generic;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    public class FormtypeEditorItem
    {
        public string Displayname { get; set; }
        public string Namespace { get; set; }
        /// <summary>
        /// Starts null, unlike the lists in FormtypeDataSource, so it must be assigned before items
        /// are added.
        /// </summary>
        public List<FormtypeDescriptionPageSet> formtypeDescriptionSets { get; set; }
    }

    public class PromptType
    {
        public string TypeId { get; set; }
        public string Type { get; set; }
    }

    public class PanelElement
    {
        public string PanelId { get; set; }
        public string PanelDisplayName { get; set; }
        /// <summary>
        /// Links the panel to the page with the same FormTypePageId value; this class does not
        /// check that link.
        /// </summary>
        public string FormTypePageId { get; set; }
        public List<PromptElement> PromptElements { get; set; }
    }

    public class FormtypeDescriptionPageSet
    {
        public string FormTypePageId { get; set; }
        public string parentFormTypeId { get; set; }
        public string Title { get; set; }
        public string Comments { get; set; }
        public List<PanelElement> PanelElements { get; set; }
    }
    /// <summary>
    /// Each editor holds an instance of its own, so one session's values never reach another's.
    /// </summary>
    public class FormtypeDataSource
    {
        /// <summary>
        /// Starts as an empty list so a new source can be filled or enumerated without null checks.
        /// </summary>
        public List<PromptType> availablePromptTypes { get; set; } = new List<PromptType>();
        public List<FormtypeDescriptionPageSet> FormtypeQuestionnaire { get; set; } = new List<FormtypeDescriptionPageSet>();
        public List<PanelElement> panelElements { get; set; } = new List<PanelElement>();
        public string MainFormTitle { get; set; }
        public string FormTitle { get; set; }
        public string PanelId { get; set; }
        public int FormtypeId { get; set; }
        public string? FormtypeDescription { get; set; }
        /// <summary>
        /// Both description fields have no default and stay null until set.
        /// </summary>
        public XmlDocument? xFormtypeDescriptionFromDB { get; set; }
    }

    public class EditorParams
    {
        /// <summary>
        /// Each flag is a separate bool that defaults to false; this class does not tie the add and
        /// edit flags of a level together.
        /// </summary>
        public bool isEditModePrompt { get; set; }
        public bool isAddModePrompt { get; set; }

        public bool isEditModePanel { get; set; }
        public bool isAddModePanel { get; set; }

        public bool isEditModePage { get; set; }
        public bool isAddModePage { get; set; }

        public bool isEditorCancelled { get; set; }

    }
}
