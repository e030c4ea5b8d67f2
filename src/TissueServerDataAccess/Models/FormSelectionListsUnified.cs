/*
 * List header like FormSelectionList, but with a nullable Id and no item collection.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormSelectionListsUnified
{
    public int? Id { get; set; }

    public Guid FormSelectionListGuid { get; set; }

    public string FormSelectionListName { get; set; } = null!;
}
