/*
 * Holds one export request: the requesting user, numeric status and export type, request date,
 * optional filename, the records to export as a string, and an optional module id.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class ExportRequest
{
    public int RequestId { get; set; }

    public string? Filename { get; set; }

    public int UserId { get; set; }

    public int Status { get; set; }

    public DateTime RequestDate { get; set; }

    public string RecordsToExport { get; set; } = null!;

    public int ExportType { get; set; }

    public int? ModuleId { get; set; }
}
