/*
 * One quantity movement with a numeric reason, a time, an optional comment, an optional form Guid
 * and field name it refers to, an optional inventory id and reference, and its creator, editor and
 * modification time.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class SuppliesTransaction
{
    public int TransactionId { get; set; }

    public int Quantity { get; set; }

    public int Reason { get; set; }

    public Guid? ReferenceForm { get; set; }

    public string? ReferenceField { get; set; }

    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Both InventoryId and Inventory are nullable, so a transaction can exist without a stock
    /// entry.
    /// </summary>
    public int? InventoryId { get; set; }

    public string? Comment { get; set; }

    public int? CreatedBy { get; set; }

    public int? EditedBy { get; set; }

    public DateTime TimestampOfModification { get; set; }

    public virtual SuppliesInventory? Inventory { get; set; }
}
