/*
 * Entity describing a kind of record, with flags for activity, visibility, default variant and
 * user creation, plus links to its form memberships, status values and records.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class RecordType
{
    public int RecordTypeId { get; set; }

    public Guid RecordTypeGuid { get; set; }

    /// <summary>
    /// Nullable, while RecordTypeVariationGuid is not, so a row can carry a variation Guid without
    /// an int variation id.
    /// </summary>
    public int? RecordTypeVariationId { get; set; }

    public Guid RecordTypeVariationGuid { get; set; }

    public string RecordTypeShortName { get; set; }

    public string RecordTypeLongName { get; set; }

    public bool IsActive { get; set; }

    public string CustomGridLayout { get; set; }

    public bool IsVisible { get; set; }

    public bool IsDefaultVariant { get; set; }

    public bool IsCreatableByUser { get; set; }

    /// <summary>
    /// Collections start as empty lists, so a new instance can be added to without a null check.
    /// </summary>
    public virtual ICollection<RecordFormMembership> RecordFormMemberships { get; set; } = new List<RecordFormMembership>();

    public virtual ICollection<RecordStatusValue> RecordStatusValues { get; set; } = new List<RecordStatusValue>();

    public virtual ICollection<Record> Records { get; set; } = new List<Record>();
}
