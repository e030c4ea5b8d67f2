/*
 * Stores a checked flag for one field of a form instance within a numbered group.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class SdvCheckStatus
{
    public long SdvCheckId { get; set; }

    public Guid FormInstanceGuid { get; set; }

    public string FieldName { get; set; } = null!;

    public bool Checked { get; set; }

    public int SdvGroup { get; set; }
}
