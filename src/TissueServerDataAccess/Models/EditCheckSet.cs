/*
 * Names a group of edit checks by int id and Guid and holds its assignments; the collection starts
 * as an empty list, never null.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class EditCheckSet
{
    public int Id { get; set; }

    public Guid EditCheckSetGuid { get; set; }

    public string EditCheckSetName { get; set; } = null!;

    public virtual ICollection<EditCheckAssignment> EditCheckAssignments { get; set; } = new List<EditCheckAssignment>();
}
