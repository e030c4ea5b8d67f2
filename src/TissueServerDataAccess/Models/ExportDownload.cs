using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ExportDownload
{
    /// <summary>
    /// Holds a finished export. ExportData is nullable, so a row can exist before any content is
    /// stored.
    /// </summary>
    public int ExportId { get; set; }

    public DateTime DateCreated { get; set; }

    public byte[]? ExportData { get; set; }

    public int CreatedBy { get; set; }

    public string ExportTitle { get; set; } = null!;

    public int DownloadType { get; set; }

    public int? RequestedInModule { get; set; }

    /// <summary>
    /// The download job: claimed (DateStarted, ProcessIDExportJob) when the user asks for the file,
    /// finished (DateFinished) once the file is at FileLocationServer.
    /// </summary>
    public DateTime? DateStarted { get; set; }

    public DateTime? DateFinished { get; set; }

    public int? ProcessIDExportJob { get; set; }

    public string? FileLocationServer { get; set; }
}
