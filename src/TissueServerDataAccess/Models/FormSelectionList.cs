/*
 * Names a selection list by int id and Guid and holds its items; the item collection starts empty,
 * never null, on a new object.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormSelectionList
{
    public int Id { get; set; }

    public Guid FormSelectionListGuid { get; set; }

    public string FormSelectionListName { get; set; } = null!;

    public virtual ICollection<FormSelectionListItem> FormSelectionListItems { get; set; } = new List<FormSelectionListItem>();
}
