/*
 * Defines a form type by id, Guid, display name, namespace string, description and required
 * signature count, and lists its FormDatum rows and its RecordFormMembership rows; both
 * collections start empty on a new object.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormType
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
