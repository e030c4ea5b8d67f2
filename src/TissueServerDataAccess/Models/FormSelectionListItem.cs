/*
 * One entry of a selection list: an int value shown as text, an active flag, and both the owning
 * list's id and the FormSelectionList navigation to it.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormSelectionListItem
{
    public int Id { get; set; }

    public Guid FormSelectionListItemGuid { get; set; }

    public int FormSelectionListId { get; set; }

    public int FormSelectionListItemValue { get; set; }

    public string FormSelectionListItemText { get; set; } = null!;

    public bool FormSelectionListItemActive { get; set; }

    public virtual FormSelectionList FormSelectionList { get; set; } = null!;
}
