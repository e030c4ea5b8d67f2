/*
 * Holds one stored version of a form for a record, with the same columns as CurrentForm plus links
 * to the creating and modifying user accounts, the form type, the record and its signatures. The
 * CreatedBy, ModifiedBy, FormType and Record columns sit beside the four single-object references
 * of the same names, and FormSignatures starts as an empty list, so adding to it works on a new
 * instance.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormDatum
{
    public int FormVersionId { get; set; }

    public Guid FormVersionGuid { get; set; }

    public Guid FormInstanceGuid { get; set; }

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

    public string? FormData { get; set; }

    public string? FormDataJson { get; set; }

    public int SignaturesRequired { get; set; }

    public int SignaturesPresent { get; set; }

    public string? FormLabel { get; set; }

    /// <summary>
    /// The four references use null!, so they stay null on a new instance until they are assigned;
    /// code reading them must not assume a value.
    /// </summary>
    public virtual UserAccount CreatedByNavigation { get; set; } = null!;

    public virtual FormType FormTypeNavigation { get; set; } = null!;

    public virtual UserAccount ModifiedByNavigation { get; set; } = null!;

    public virtual Record RecordNavigation { get; set; } = null!;

    public virtual ICollection<FormSignature> FormSignatures { get; set; } = new List<FormSignature>();
}
