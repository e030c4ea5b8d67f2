/*
 * Entity for one quantity movement with a reason code, an optional form Guid and field reference,
 * a comment and audit data, plus NotMapped display values.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class SuppliesTransaction
{
    public int TransactionId { get; set; }

    public int Quantity { get; set; }

    public int Reason { get; set; }

    public Guid? ReferenceForm { get; set; }

    public string ReferenceField { get; set; }

    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Nullable, so a transaction may exist without an inventory row, and Inventory is then null.
    /// </summary>
    public int? InventoryId { get; set; }

    public string Comment { get; set; }

    public int? CreatedBy { get; set; }

    public int? EditedBy { get; set; }

    public DateTime TimestampOfModification { get; set; }

    public virtual SuppliesInventory Inventory { get; set; }
    [NotMapped]
    public string InventoryProductReferenceDisplayText { get; set; }
    [NotMapped]
    public string InventoryProductReferenceLotNr { get; set; }
    [NotMapped]
    public string FilterCatalogToProductTypeReferenceDisplayText { get; set; }
    /// <summary>
    /// These two NotMapped names start in lowercase; code referring to them must use that exact
    /// casing.
    /// </summary>
    [NotMapped]
    public string inventoryReasonReferenceDisplayText { get; set; }
    [NotMapped]
    public string inventoryReferenceFormGuid { get; set; }
}
