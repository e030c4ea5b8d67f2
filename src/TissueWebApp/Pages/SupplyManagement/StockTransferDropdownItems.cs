/*
 * Two plain data holders each pair display text with an integer key, defaulting to empty text and
 * zero.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement
{
    public class InventoryItemDropdownItem
    {
        public string DDLText { get; set; } = string.Empty;
        public int InventoryId { get; set; } = 0;
    }
    public class ReasonDropdownItem
    {
        public string Text { get; set; } = string.Empty;
        public int Value { get; set; } = 0;
    }
}
