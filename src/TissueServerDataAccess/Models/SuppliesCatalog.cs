/*
 * Entity for one catalog product with a name, a product type, a manufacturer and an optional
 * supplier, audit timestamps and user ids, and the inventory rows that refer to it. Its NotMapped
 * properties are ignored by the database mapping and carry filter and display values next to the
 * stored columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class SuppliesCatalog
{
    public int CatalogId { get; set; }

    public int Manufacturer { get; set; }

    public string ProductName { get; set; }

    public int ProductType { get; set; }

    public Guid ProductGuid { get; set; }

    public string ManufacturerSku { get; set; }

    public string SupplierSku { get; set; }

    /// <summary>
    /// Nullable, unlike Manufacturer, so SupplierNavigation can be null; both navigations use the
    /// SuppliesCompany type.
    /// </summary>
    public int? Supplier { get; set; }

    public DateTime? TimestampOfLastChange { get; set; }

    public DateTime? TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    public virtual SuppliesCompany ManufacturerNavigation { get; set; }

    public virtual SuppliesType ProductTypeNavigation { get; set; }

    public virtual SuppliesCompany SupplierNavigation { get; set; }

    public virtual ICollection<SuppliesInventory> SuppliesInventories { get; set; } = new List<SuppliesInventory>();
    /// <summary>
    /// Not stored, so its value is lost on reload and must be set again by the code that builds the
    /// filter view.
    /// </summary>
    [NotMapped]
    public int FilterCatalogToProductTypeReference { set; get; }
    [NotMapped]
    public string FilterCatalogToProductTypeReferenceDisplayText { set; get; }
    [NotMapped]
    public string FilterCatalogManufacturerDisplayText { set; get; }
    [NotMapped]
    public string FilterCatalogProductTypeDisplayText { set; get; }
    [NotMapped]
    public string FilterCatalogSupplierDisplayText { set; get; }
    
    
}
