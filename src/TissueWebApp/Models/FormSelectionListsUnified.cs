/*
 * A flat list shape like FormSelectionList, with a nullable Id and no item collection.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormSelectionListsUnified
{
    public int? Id { get; set; }

    public Guid FormSelectionListGuid { get; set; }

    public string FormSelectionListName { get; set; } = null!;
}
