using System.Collections.Generic;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    public class FormtypeEditorItem
    {
        public string Displayname { get; set; }
        public string Namespace { get; set; }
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
        public string FormTypePageId { get; set; }
        /// <summary>
        /// No initializer, so this list is null until a caller assigns it.
        /// </summary>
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
    /// Static members hold one copy per process, so every caller reads and writes the same values;
    /// nothing here separates one editor session from another.
    /// </summary>
    public static class FormtypeDataSource
    {
        /// <summary>
        /// The three lists start empty rather than null, but their setters allow replacement,
        /// including with null.
        /// </summary>
        public static List<PromptType> availablePromptTypes { get; set; } = new List<PromptType>();
        public static List<FormtypeDescriptionPageSet> FormtypeQuestionnaire { get; set; } = new List<FormtypeDescriptionPageSet>();
        public static List<PanelElement> panelElements { get; set; } = new List<PanelElement>();
        public static string MainFormTitle { get; set; }
        public static string FormTitle { get; set; }
        public static string PanelId { get; set; }
        /// <summary>
        /// Reads as 0 until assigned; the string members read as null until assigned.
        /// </summary>
        public static int FormtypeId { get; set; }
        public static string? FormtypeDescription { get; set; }
        public static XmlDocument? xFormtypeDescriptionFromDB { get; set; }
    }

    /// <summary>
    /// All flags start false, and nothing here keeps the add and edit flags of one level from both
    /// being true.
    /// </summary>
    public static class EditorParams
    {
        public static bool isEditModePrompt { get; set; }
        public static bool isAddModePrompt { get; set; }

        public static bool isEditModePanel { get; set; }
        public static bool isAddModePanel { get; set; }

        public static bool isEditModePage { get; set; }
        public static bool isAddModePage { get; set; }

        public static bool isEditorCancelled { get; set; }

    }
}
