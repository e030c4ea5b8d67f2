/*
 * Entity for a company that catalog entries can reference as manufacturer or as supplier, with
 * audit timestamps and user ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class SuppliesCompany
{
    public int SuppliesCompanyId { get; set; }

    public string SuppliesCompanyName { get; set; }

    public int SuppliesCompanyType { get; set; }

    public DateTime? TimestampOfLastChange { get; set; }

    public DateTime? TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    /// <summary>
    /// Named after SuppliesCatalog.ManufacturerNavigation; the next collection matches
    /// SupplierNavigation, so one company can appear in both lists.
    /// </summary>
    public virtual ICollection<SuppliesCatalog> SuppliesCatalogManufacturerNavigations { get; set; } = new List<SuppliesCatalog>();

    public virtual ICollection<SuppliesCatalog> SuppliesCatalogSupplierNavigations { get; set; } = new List<SuppliesCatalog>();
    
    /// <summary>
    /// These NotMapped values are not stored; they carry display text for the catalog filters.
    /// </summary>
    [NotMapped]
    public string FilterCatalogToProductTypeReferenceDisplayText { set; get; }
    [NotMapped]
    public string FilterCatalogManufacturerDisplayText { set; get; }
    [NotMapped]
    public string FilterCatalogProductTypeDisplayText { set; get; }
    [NotMapped]
    public string FilterCatalogSupplierDisplayText { set; get; }
}
