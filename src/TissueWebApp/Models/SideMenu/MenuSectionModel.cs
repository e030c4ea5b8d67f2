/*
 * Holds one titled side-menu section and the list of items shown under it.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models.SideMenu
{
    public class MenuSectionModel
    {
        public string Title { get; set; }
        public List<MenuSectionItemModel> SectionItems { get; set; }
    }
}
