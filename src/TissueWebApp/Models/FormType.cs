/*
 * Defines a form type with id, Guid, display name, namespace string, description and required
 * signature count. It lists the stored form versions of this type and the record-type memberships
 * that include it, and both collections start empty.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormType
{
    public int FormTypeId { get; set; }

    public Guid FormTypeGuid { get; set; }

    public string FormTypeDisplayname { get; set; } = null!;

    public string FormTypeNamespace { get; set; } = null!;

    public string FormTypeDescription { get; set; } = null!;

    public int SignaturesRequired { get; set; }

    public virtual ICollection<FormDatum> FormData { get; set; } = new List<FormDatum>();

    public virtual ICollection<RecordFormMembership> RecordFormMemberships { get; set; } = new List<RecordFormMembership>();
}
