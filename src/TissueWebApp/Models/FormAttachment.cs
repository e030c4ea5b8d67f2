/*
 * Stores one file attached to a form instance by FormInstanceGuid: original name, file type,
 * optional extension, raw bytes, numeric status, and when it was added and removed.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormAttachment
{
    public int FormAttachedmentId { get; set; }

    public Guid FormAttachmentGuid { get; set; }

    public string OriginalFileName { get; set; } = null!;

    public string FileType { get; set; } = null!;

    public string? Extension { get; set; }

    public Guid FormInstanceGuid { get; set; }

    public DateTime DateAddded { get; set; }

    /// <summary>
    /// Nullable, so an attachment with no removal date has a null DateRemoved.
    /// </summary>
    public DateTime? DateRemoved { get; set; }

    public int Status { get; set; }

    public byte[]? FileContent { get; set; }
}
