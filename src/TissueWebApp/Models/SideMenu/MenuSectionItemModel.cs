namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models.SideMenu
{
    /// <summary>
    /// One entry of the side menu: its label key and the page it links to.
    /// </summary>
    public class MenuSectionItemModel
    {
        public string Title { get; set; }
        public string Href { get; set; }
    }
}
