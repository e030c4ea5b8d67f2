/*
 * Stores TemplateCode under a TemplateType Guid, optionally tied to a RecordType Guid and a
 * FormType Guid.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class RenderTemplate
{
    public int RenderTemplateId { get; set; }

    public Guid RenderTemplateGuid { get; set; }

    public Guid TemplateType { get; set; }

    public Guid? RecordType { get; set; }

    public Guid? FormType { get; set; }

    public string TemplateCode { get; set; }
}
