/*
 * One delivered stock lot of a catalog product: serial and lot numbers, unit count, available
 * quantity, optional expiration date, delivery date, Guid and change stamps, together with its
 * linked transactions.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class SuppliesInventory
{
    public int Id { get; set; }

    public string SerialNumber { get; set; } = null!;

    public string LotNumber { get; set; } = null!;

    /// <summary>
    /// NumberOfUnits and QuantityAvailable are separate ints, and nothing in this type updates
    /// QuantityAvailable from the transactions.
    /// </summary>
    public int NumberOfUnits { get; set; }

    public DateTime? ExpirationDate { get; set; }

    public int CatalogId { get; set; }

    public int QuantityAvailable { get; set; }

    public DateTime TimestampOfLastChange { get; set; }

    public DateTime TimestampOfCreation { get; set; }

    public DateTime DateOfDelivery { get; set; }

    public Guid InventoryGuid { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    public virtual SuppliesCatalog Catalog { get; set; } = null!;

    public virtual ICollection<SuppliesTransaction> SuppliesTransactions { get; set; } = new List<SuppliesTransaction>();
}
