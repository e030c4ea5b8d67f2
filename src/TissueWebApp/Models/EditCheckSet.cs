/*
 * Names a set of edit checks by id and Guid and holds the assignments that use the set, starting
 * as an empty list.
 */
using System;
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class EditCheckSet
{
    public int Id { get; set; }

    public Guid EditCheckSetGuid { get; set; }

    public string EditCheckSetName { get; set; } = null!;

    public virtual ICollection<EditCheckAssignment> EditCheckAssignments { get; set; } = new List<EditCheckAssignment>();
}
