/*
 * Entity for one delivered stock item of a catalog product, with serial and lot numbers, unit
 * counts, expiry and delivery dates, and the transactions booked against it. Its NotMapped
 * properties hold display and filter values that are not stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class SuppliesInventory
{
    public int Id { get; set; }

    public string SerialNumber { get; set; }

    public string LotNumber { get; set; }

    public int NumberOfUnits { get; set; }

    /// <summary>
    /// Nullable DateOnly, so an item may have no expiry, while DateOfDelivery must always have a
    /// value.
    /// </summary>
    public DateOnly? ExpirationDate { get; set; }

    /// <summary>
    /// Required int, unlike the nullable InventoryId on SuppliesTransaction, so an inventory row
    /// always carries a catalog id.
    /// </summary>
    public int CatalogId { get; set; }

    public int QuantityAvailable { get; set; }

    public DateTime TimestampOfLastChange { get; set; }

    public DateTime TimestampOfCreation { get; set; }

    public DateOnly DateOfDelivery { get; set; }

    public Guid InventoryGuid { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    public virtual SuppliesCatalog Catalog { get; set; }

    public virtual ICollection<SuppliesTransaction> SuppliesTransactions { get; set; } = new List<SuppliesTransaction>();
    
    /// <summary>
    /// From here on, properties are NotMapped and must be filled by application code after loading.
    /// </summary>
    [NotMapped]
    public int FilterCatalogToProductTypeReference { get; set; }
    [NotMapped]
    public string FilterCatalogToProductTypeReferenceDisplayText { get; set; }
    [NotMapped]
    public string ProductNameDisplayText { get; set; }
    [NotMapped]
    public string InventoryReasonReferenceDisplayText { get; set; }
    [NotMapped]
    public string InventoryProductReferenceDisplayText { get; set; }
    [NotMapped]
    public string InventoryProductReferenceLotNr { get; set; }
    [NotMapped]
    public Guid InventoryProductGuid { get; set; }
}
