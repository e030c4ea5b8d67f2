/*
 * Names one download type by numeric id and Guid, with a display name.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class ExportDownloadType
{
    public int DownloadTypeId { get; set; }

    public Guid DownloadTypeGuid { get; set; }

    public string DownloadTypeDisplayName { get; set; } = null!;
}
