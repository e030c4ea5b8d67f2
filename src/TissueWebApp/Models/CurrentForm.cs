/*
 * Holds one form version's data for a record: version and instance identifiers, type, version
 * number and ordering, creation and change stamps, status, form data as text and as JSON,
 * signature counts and a label.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class CurrentForm
{
    public int FormVersionId { get; set; }

    public Guid FormVersionGuid { get; set; }

    public Guid FormInstanceGuid { get; set; }

    /// <summary>
    /// Record is a long, the same type as the RecordNumber key on Record.
    /// </summary>
    public long Record { get; set; }

    public int FormType { get; set; }

    public int Version { get; set; }

    public int FormOrder { get; set; }

    public DateTime DateCreated { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int ModifiedBy { get; set; }

    public int FormStatus { get; set; }

    public string? FormData { get; set; }

    public string? FormDataJson { get; set; }

    public int SignaturesRequired { get; set; }

    /// <summary>
    /// SignaturesPresent and SignaturesRequired are independent counts, and nothing in this type
    /// keeps them in step.
    /// </summary>
    public int SignaturesPresent { get; set; }

    public int FormOrderSubIndex { get; set; }

    public string? FormLabel { get; set; }
}
