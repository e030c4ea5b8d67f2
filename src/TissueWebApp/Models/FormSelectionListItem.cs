/*
 * One entry of a selection list: a stored integer value with display text and an active flag, tied
 * to its list by FormSelectionListId.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormSelectionListItem
{
    public int Id { get; set; }

    public Guid FormSelectionListItemGuid { get; set; }

    public int FormSelectionListId { get; set; }

    public int FormSelectionListItemValue { get; set; }

    public string FormSelectionListItemText { get; set; } = null!;

    public bool FormSelectionListItemActive { get; set; }

    public virtual FormSelectionList FormSelectionList { get; set; } = null!;
}
