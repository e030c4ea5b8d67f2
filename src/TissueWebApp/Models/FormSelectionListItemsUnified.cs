/*
 * A flat list-item shape like FormSelectionListItem, but with nullable Id and list id, no list
 * reference, and the active flag held as an int.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormSelectionListItemsUnified
{
    public int? Id { get; set; }

    public Guid FormSelectionListItemGuid { get; set; }

    public int? FormSelectionListId { get; set; }

    public int FormSelectionListItemValue { get; set; }

    public string FormSelectionListItemText { get; set; } = null!;

    /// <summary>
    /// An int rather than a bool, so callers compare it against a number.
    /// </summary>
    public int FormSelectionListItemActive { get; set; }
}
