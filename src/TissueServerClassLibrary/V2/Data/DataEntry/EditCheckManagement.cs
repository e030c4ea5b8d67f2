using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Edit-check assignments with their checks, and the check sets. DataInputValidation finds a
    /// check of a field through its assignment: same set, EditCheckName = the field name and
    /// EditCheckAssignmentId = the assignment.
    /// </summary>
    public class EditCheckManagement : EntityManagement<EditCheckSet>
    {
        public EditCheckManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public List<EditCheckAssignment> RetrieveAssignments() => thisdbContext.EditCheckAssignments.AsNoTracking().ToList();

        public List<EditCheck> RetrieveChecks() => thisdbContext.EditChecks.AsNoTracking().ToList();

        /// <summary>
        /// The set a new assignment goes into (the assignment dialog has no set chooser): the first
        /// set, made when there is none.
        /// </summary>
        public int DefaultSetId()
        {
            var set = thisdbContext.EditCheckSets.OrderBy(s => s.Id).FirstOrDefault();
            if (set == null)
            {
                AddWithGuid(set = new EditCheckSet { EditCheckSetName = "Standard" });
            }
            return set.Id;
        }

        public void AddWithGuid(EditCheckSet set)
        {
            set.EditCheckSetGuid = Guid.NewGuid();
            Add(set);
        }

        /// <summary>Writes the assignment and its check; a new assignment (id 0) is added with its check.</summary>
        public void SaveAssignment(EditCheckAssignment assignment, EditCheck check)
        {
            thisdbContext.ChangeTracker.Clear();
            bool isNew = assignment.EditCheckAssignmentId == 0;
            thisdbContext.Entry(assignment).State = isNew ? EntityState.Added : EntityState.Modified;
            SaveDbChanges("EditCheckAssignment " + (isNew ? "Added" : "Modified"), 0);
            check.EditCheckAssignmentId = assignment.EditCheckAssignmentId;
            check.EditCheckSetId = assignment.EditCheckSetId;
            check.EditCheckName = assignment.FieldName;
            var state = check.Id == 0 ? EntityState.Added : EntityState.Modified;
            thisdbContext.Entry(check).State = state;
            SaveDbChanges("EditCheck " + state, 0);
        }

        public void DeleteAssignment(int assignmentId)
        {
            thisdbContext.ChangeTracker.Clear();
            thisdbContext.EditChecks.RemoveRange(thisdbContext.EditChecks.Where(c => c.EditCheckAssignmentId == assignmentId));
            thisdbContext.EditCheckAssignments.Remove(thisdbContext.EditCheckAssignments.Find(assignmentId));
            SaveDbChanges("EditCheckAssignment Deleted", 0);
        }

        /// <summary>A set still used by an assignment or a check is not deleted (returns false).</summary>
        public bool DeleteSetIfUnused(EditCheckSet set)
        {
            if (thisdbContext.EditCheckAssignments.Any(a => a.EditCheckSetId == set.Id) || thisdbContext.EditChecks.Any(c => c.EditCheckSetId == set.Id))
                return false;
            Delete(set);
            return true;
        }
    }
}
