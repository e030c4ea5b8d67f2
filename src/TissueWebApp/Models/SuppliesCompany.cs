/*
 * One company with a name, a numeric type and change stamps. It appears in two catalog lists, one
 * for products it makes and one for products it supplies, matching SuppliesCatalog's manufacturer
 * and supplier references.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class SuppliesCompany
{
    public int SuppliesCompanyId { get; set; }

    public string SuppliesCompanyName { get; set; } = null!;

    public int SuppliesCompanyType { get; set; }

    public DateTime? TimestampOfLastChange { get; set; }

    public DateTime? TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    /// <summary>
    /// Both lists start empty, and the same company can appear in both roles.
    /// </summary>
    public virtual ICollection<SuppliesCatalog> SuppliesCatalogManufacturerNavigations { get; set; } = new List<SuppliesCatalog>();

    public virtual ICollection<SuppliesCatalog> SuppliesCatalogSupplierNavigations { get; set; } = new List<SuppliesCatalog>();
}
