/*
 * Transfer shape for one supplies catalog entry. Manufacturer, Supplier and ProductType are plain
 * integers, not objects. Supplier, the creator and modifier ids and both timestamps are nullable.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;

public partial class SuppliesCatalogDto
{
    public int CatalogId { get; set; }

    public string ManufacturerSku { get; set; }

    public int Manufacturer { get; set; }

    public string SupplierSku { get; set; }

    public string ProductName { get; set; }

    public Guid ProductGuid { get; set; }

    /// <summary>
    /// Nullable, unlike Manufacturer, so an entry can exist with no supplier value.
    /// </summary>
    public int? Supplier { get; set; }
    public int ProductType { get; set; }

    public DateTime? TimestampOfLastChange { get; set; }

    public DateTime? TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }
}
