namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement
{
    /// <summary>
    /// One prompt (question) of a panel: a Form/Page/Panel/Prompt element of the form description,
    /// whose Id names the field, Type its data type and SelectionListId the list of its choices.
    /// </summary>
    public class PromptElement
    {
        public string Id { get; set; }
        public string Question { get; set; }
        public string Type { get; set; }
        public string SelectionListId { get; set; }
        public string Comments { get; set; }
    }
}
