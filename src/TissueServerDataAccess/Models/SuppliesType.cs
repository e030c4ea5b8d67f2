/*
 * Entity for a product type with a display name, audit data, an optional reusable flag and the
 * catalog entries using it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class SuppliesType
{
    public int SuppliesTypeId { get; set; }

    public Guid SuppliesTypeGuid { get; set; }

    public string SuppliesTypeDisplayName { get; set; }

    public DateTime TimestampOfLastChange { get; set; }

    public DateTime TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    /// <summary>
    /// Nullable, so besides true and false a type may leave reusability unset.
    /// </summary>
    public bool? Reusable { get; set; }

    public virtual ICollection<SuppliesCatalog> SuppliesCatalogs { get; set; } = new List<SuppliesCatalog>();

    [NotMapped] public string FilterCatalogToProductTypeReferenceDisplayText { set; get; }

}
