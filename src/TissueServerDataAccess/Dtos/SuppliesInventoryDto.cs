/*
 * Transfer shape for one inventory record, tied to a catalog entry through CatalogId. Unlike the
 * catalog DTO, both timestamps and the delivery date are required here, and only ExpirationDate is
 * optional.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;

public partial class SuppliesInventoryDto
{
    public int Id { get; set; }

    public string SerialNumber { get; set; }

    public string LotNumber { get; set; }

    public int NumberOfUnits { get; set; }

    /// <summary>
    /// DateOnly carries no time of day, and null means no expiration date is recorded.
    /// </summary>
    public DateOnly? ExpirationDate { get; set; }

    public int CatalogId { get; set; }

    public int QuantityAvailable { get; set; }

    public DateTime TimestampOfLastChange { get; set; }

    public DateTime TimestampOfCreation { get; set; }

    public DateOnly DateOfDelivery { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    public Guid InventoryGuid { get; set; }

}
