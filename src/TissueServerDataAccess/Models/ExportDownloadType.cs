/*
 * Lookup row giving each download type an int id, a Guid and a display name.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ExportDownloadType
{
    public int DownloadTypeId { get; set; }

    public Guid DownloadTypeGuid { get; set; }

    public string DownloadTypeDisplayName { get; set; } = null!;
}
