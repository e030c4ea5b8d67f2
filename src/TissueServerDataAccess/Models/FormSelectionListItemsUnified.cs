/*
 * Item columns like FormSelectionListItem, with nullable Id and FormSelectionListId and no
 * navigation.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormSelectionListItemsUnified
{
    public int? Id { get; set; }

    public Guid FormSelectionListItemGuid { get; set; }

    public int? FormSelectionListId { get; set; }

    public int FormSelectionListItemValue { get; set; }

    public string FormSelectionListItemText { get; set; } = null!;

    /// <summary>
    /// An int here, whereas FormSelectionListItem uses bool, so copying between the two needs a
    /// conversion.
    /// </summary>
    public int FormSelectionListItemActive { get; set; }
}
