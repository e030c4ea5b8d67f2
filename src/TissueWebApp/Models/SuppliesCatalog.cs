/*
 * One catalog product: name, type, Guid, manufacturer and its SKU, optional supplier and supplier
 * SKU, and change stamps. Manufacturer and ProductType are required ids with non-nullable
 * references, while Supplier is optional with a nullable reference, and SuppliesInventories lists
 * the stock entries of this product.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class SuppliesCatalog
{
    public int CatalogId { get; set; }

    public int Manufacturer { get; set; }

    public string ProductName { get; set; } = null!;

    public int ProductType { get; set; }

    public Guid ProductGuid { get; set; }

    public string ManufacturerSku { get; set; } = null!;

    public string? SupplierSku { get; set; }

    public int? Supplier { get; set; }

    public DateTime? TimestampOfLastChange { get; set; }

    public DateTime? TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    public virtual SuppliesCompany ManufacturerNavigation { get; set; } = null!;

    public virtual SuppliesType ProductTypeNavigation { get; set; } = null!;

    /// <summary>
    /// Nullable to match Supplier being int?, so a product may have no supplier.
    /// </summary>
    public virtual SuppliesCompany? SupplierNavigation { get; set; }

    public virtual ICollection<SuppliesInventory> SuppliesInventories { get; set; } = new List<SuppliesInventory>();
}
