/*
 * Entity holding one checked flag per form instance Guid, field name and SdvGroup number, keyed by
 * a long id.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class SdvCheckStatus
{
    public long SdvCheckId { get; set; }

    public Guid FormInstanceGuid { get; set; }

    public string FieldName { get; set; }

    public bool Checked { get; set; }

    public int SdvGroup { get; set; }
}
