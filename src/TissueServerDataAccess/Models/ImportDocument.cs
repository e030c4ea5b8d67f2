/*
 * Notes one imported document with an optional time, original filename and source; only Id is
 * required.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class ImportDocument
{
    public int Id { get; set; }

    public DateTime? Timestamp { get; set; }

    public string? OriginalFileName { get; set; }

    public string? DocumentSource { get; set; }
}
