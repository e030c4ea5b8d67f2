/*
 * Defines a record type with id and Guid, an optional variation id and a variation Guid, short and
 * long names, an optional layout string, and nullable flags for active, visible, default variant
 * and user-creatable. It lists its form memberships, status values and records, and each list
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class RecordType
{
    public int RecordTypeId { get; set; }

    public Guid RecordTypeGuid { get; set; }

    public int? RecordTypeVariationId { get; set; }

    public Guid RecordTypeVariationGuid { get; set; }

    public string RecordTypeShortName { get; set; } = null!;

    public string RecordTypeLongName { get; set; } = null!;

    /// <summary>
    /// Each of these flags is bool?, so null is a third state that callers must handle apart from
    /// false.
    /// </summary>
    public bool? IsActive { get; set; }

    public string? CustomGridLayout { get; set; }

    public bool? IsVisible { get; set; }

    public bool? IsDefaultVariant { get; set; }

    public bool? IsCreatableByUser { get; set; }

    public virtual ICollection<RecordFormMembership> RecordFormMemberships { get; set; } = new List<RecordFormMembership>();

    public virtual ICollection<RecordStatusValue> RecordStatusValues { get; set; } = new List<RecordStatusValue>();

    public virtual ICollection<Record> Records { get; set; } = new List<Record>();
}
