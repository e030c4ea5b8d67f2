/*
 * One version of a form on a record, with record, form type, ordering, status, audit stamps,
 * signature counts and content. Unlike CurrentForm it exposes navigations to its Record, its
 * FormType, the creating and modifying UserAccount, and its FormSignatures.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormDatum
{
    public int FormVersionId { get; set; }

    public Guid FormVersionGuid { get; set; }

    public Guid FormInstanceGuid { get; set; }

    /// <summary>
    /// A long, the same type as Record.RecordNumber; RecordNavigation holds the Record itself once
    /// loaded.
    /// </summary>
    public long Record { get; set; }

    public int FormType { get; set; }

    public int Version { get; set; }

    public int FormOrder { get; set; }

    public int FormOrderSubIndex { get; set; }

    public DateTime DateCreated { get; set; }

    public int CreatedBy { get; set; }

    public DateTime DateLastModified { get; set; }

    public int ModifiedBy { get; set; }

    public int FormStatus { get; set; }

    public string FormData { get; set; } = null!;

    public string? FormDataJson { get; set; }

    public int SignaturesRequired { get; set; }

    public int SignaturesPresent { get; set; }

    public string FormLabel { get; set; } = null!;

    public virtual UserAccount CreatedByNavigation { get; set; } = null!;

    /// <summary>
    /// FormSignature reaches back here through its FormVersion navigation; the list starts empty,
    /// so a new object never has a null collection.
    /// </summary>
    public virtual ICollection<FormSignature> FormSignatures { get; set; } = new List<FormSignature>();

    public virtual FormType FormTypeNavigation { get; set; } = null!;

    public virtual UserAccount ModifiedByNavigation { get; set; } = null!;

    public virtual Record RecordNavigation { get; set; } = null!;
}
