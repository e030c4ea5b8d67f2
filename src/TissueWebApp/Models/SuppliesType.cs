/*
 * One product type with id, Guid, display name and change stamps, listing the catalog products of
 * this type; the list starts empty.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class SuppliesType
{
    public int SuppliesTypeId { get; set; }

    public Guid SuppliesTypeGuid { get; set; }

    public string SuppliesTypeDisplayName { get; set; } = null!;

    public DateTime? TimestampOfLastChange { get; set; }

    public DateTime? TimestampOfCreation { get; set; }

    public int? CreatedBy { get; set; }

    public int? ModifiedBy { get; set; }

    public virtual ICollection<SuppliesCatalog> SuppliesCatalogs { get; set; } = new List<SuppliesCatalog>();
}
