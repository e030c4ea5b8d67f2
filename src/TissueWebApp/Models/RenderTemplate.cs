/*
 * Holds template code for a template type given by Guid, optionally tied by Guid to a record type
 * and a form type.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class RenderTemplate
{
    public int RenderTemplateId { get; set; }

    public Guid RenderTemplateGuid { get; set; }

    public Guid TemplateType { get; set; }

    public Guid? RecordType { get; set; }

    public Guid? FormType { get; set; }

    public string TemplateCode { get; set; } = null!;
}
