/*
 * Stores one produced export as an optional byte array, with its title, creator, creation date,
 * numeric download type and optional module number.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class ExportDownload
{
    public int ExportId { get; set; }

    public DateTime DateCreated { get; set; }

    public byte[]? ExportData { get; set; }

    public int CreatedBy { get; set; }

    public string ExportTitle { get; set; } = null!;

    public int DownloadType { get; set; }

    public int? RequestedInModule { get; set; }
}
