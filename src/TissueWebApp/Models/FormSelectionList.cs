/*
 * Names one selection list by id and Guid and holds its items, starting as an empty list so adding
 * works on a new instance.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormSelectionList
{
    public int Id { get; set; }

    public Guid FormSelectionListGuid { get; set; }

    public string FormSelectionListName { get; set; } = null!;

    public virtual ICollection<FormSelectionListItem> FormSelectionListItems { get; set; } = new List<FormSelectionListItem>();
}
