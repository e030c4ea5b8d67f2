/*
 * Stores one uploaded file in full as FileContent, with its original name, optional type and
 * extension, status, added date and optional removed date, and a FormInstanceGuid like the one on
 * FormDatum.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormAttachment
{
    public int FormAttachedmentId { get; set; }

    public Guid FormAttachmentGuid { get; set; }

    public string OriginalFileName { get; set; } = null!;

    public string? FileType { get; set; }

    public string? Extension { get; set; }

    public Guid FormInstanceGuid { get; set; }

    public DateTime DateAddded { get; set; }

    public DateTime? DateRemoved { get; set; }

    public int Status { get; set; }

    public byte[] FileContent { get; set; } = null!;
}
