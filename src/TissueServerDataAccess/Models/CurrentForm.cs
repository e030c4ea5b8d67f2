/*
 * Holds one form version as a flat row: record, form type, ordering, status, creation and change
 * stamps, signature counts, and content as a required string plus an optional JSON string. It has
 * the same scalar columns as FormDatum but no navigation properties, so no related rows come with
 * it.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class CurrentForm
{
    public int FormVersionId { get; set; }

    public Guid FormVersionGuid { get; set; }

    public Guid FormInstanceGuid { get; set; }

    public long Record { get; set; }

    public int FormType { get; set; }

    public int Version { get; set; }

    public int FormOrder { get; set; }

    public DateTime DateCreated { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int ModifiedBy { get; set; }

    public int FormStatus { get; set; }

    public string FormData { get; set; } = null!;

    public string? FormDataJson { get; set; }

    public int SignaturesRequired { get; set; }

    public int SignaturesPresent { get; set; }

    public int FormOrderSubIndex { get; set; }

    public string FormLabel { get; set; } = null!;
}
