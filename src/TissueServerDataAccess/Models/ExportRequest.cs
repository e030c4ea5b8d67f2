/*
 * Records one user's export request: target filename, status, request time, export type, the
 * records to export as one required string, and an optional module id.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ExportRequest
{
    public int RequestId { get; set; }

    public string Filename { get; set; } = null!;

    public int UserId { get; set; }

    public int Status { get; set; }

    public DateTime RequestDate { get; set; }

    public string RecordsToExport { get; set; } = null!;

    public int ExportType { get; set; }

    public int? ModuleId { get; set; }
}
