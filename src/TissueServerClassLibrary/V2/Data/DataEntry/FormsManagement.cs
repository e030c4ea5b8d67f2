/*
 * Reads and writes versioned FormData rows. The record- and type-based reads pass through Newest,
 * which keeps only the row with the highest Version of each FormInstanceGuid. Writes go through
 * EditableVersion: it either adds a copy of the newest row with the next version number or edits
 * the newest row in place. UpdateForm and UpdateFormStatus then set the data or the signature
 * count and save. AddOptionalFormToRecord starts a form at version 1. Each call saves its own
 * changes.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Versioned form data: a form is the set of FormData rows sharing a FormInstanceGuid, and a new
    /// version is a copy with Version + 1 and a new FormVersionGuid. allVersions = false returns only
    /// the newest version of each form.
    /// </summary>
    public class FormsManagement : TissueManagementBaseClass
    {
        public FormsManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public IEnumerable<FormDatum> RetrieveAll()
        {
            return thisdbContext.FormData.ToList();
        }

        /// <summary>
        /// The versions of one form, newest first.
        /// </summary>
        public IEnumerable<FormDatum> GetForm(Guid formInstanceGuid, bool allVersions)
        {
            // Sorting by Version descending makes Take(1) the newest version; an unknown guid
            // gives an empty list.
            var versions = thisdbContext.FormData.Where(f => f.FormInstanceGuid == formInstanceGuid).OrderByDescending(f => f.Version);
            return allVersions ? versions.ToList() : versions.Take(1).ToList();
        }

        public IEnumerable<FormDatum> GetFormsForRecord(long recordNumber)
        {
            // FormOrder gives the display order of the record's newest forms.
            return Newest(thisdbContext.FormData.Where(f => f.Record == recordNumber)).OrderBy(f => f.FormOrder).ToList();
        }

        public IEnumerable<FormDatum> GetFormsForRecordByRecordGuid(Guid recordGuid, bool allVersions)
        {
            var forms = thisdbContext.FormData.Where(f => f.RecordNavigation.RecordUniqueIdentifier == recordGuid);
            // Within one FormOrder, the higher versions come first; this matters when allVersions
            // keeps the older rows.
            return (allVersions ? forms : Newest(forms)).OrderBy(f => f.FormOrder).ThenByDescending(f => f.Version).ToList();
        }

        public List<FormDatum> GetFormsPerType(long recordNumber, int formType)
        {
            // The list can be empty; callers such as the comment and data-point readers take
            // FirstOrDefault.
            return Newest(thisdbContext.FormData.Where(f => f.Record == recordNumber && f.FormType == formType)).ToList();
        }

        /// <summary>
        /// Adds an empty version 1 of the form type to the record; the form type must be mapped to
        /// the record's type.
        /// </summary>
        public Record AddOptionalFormToRecord(Guid recordGuid, int formTypeId, out Guid newFormInstanceGuid)
        {
            // First throws when the guid, the form type or the membership is unknown, so nothing
            // is added.
            var record = thisdbContext.Records.Where(r => r.RecordUniqueIdentifier == recordGuid).First();
            var formType = thisdbContext.FormTypes.Where(ft => ft.FormTypeId == formTypeId).First();
            // This membership is what links the form type to the record's type, and it also
            // supplies FormOrder.
            var rfm = thisdbContext.RecordFormMemberships.Where(m => m.RecordTypeId == record.RecordType && m.FormTypeId == formTypeId).First();
            int userId = GetCurrentUser();

            FormDatum fd = new FormDatum();
            fd.FormType = formType.FormTypeId;
            fd.FormInstanceGuid = Guid.NewGuid();
            fd.FormVersionGuid = Guid.NewGuid();
            fd.Version = 1;
            // The new form starts with status New and no FormDataJson.
            fd.FormStatus = (int)EnrollmentStatus.New;
            fd.FormOrder = rfm.FormOrder;
            fd.SignaturesRequired = formType.SignaturesRequired;
            fd.CreatedBy = userId;
            fd.DateCreated = DateTime.Now;
            fd.ModifiedBy = userId;
            fd.DateLastModified = DateTime.Now;
            fd.Record = record.RecordNumber;
            thisdbContext.FormData.Add(fd);
            SaveDbChanges("Optional form " + formTypeId + " added to record " + record.RecordNumber, 0);

            newFormInstanceGuid = fd.FormInstanceGuid;
            return record;
        }

        public Record AddOptionalFormToRecord(long recordNumber, int formTypeId, out Guid newFormInstanceGuid)
        {
            // This overload looks up the record's guid by number (throws if there is none) and
            // hands over to the guid overload.
            return AddOptionalFormToRecord(thisdbContext.Records.Where(r => r.RecordNumber == recordNumber).First().RecordUniqueIdentifier, formTypeId, out newFormInstanceGuid);
        }

        /// <summary>
        /// Saves data and status as a new version (newVersion) or onto the newest version.
        /// </summary>
        public FormDatum UpdateForm(Guid formInstanceGuid, int newStatus, string formDataJson, bool newVersion)
        {
            FormDatum form = EditableVersion(formInstanceGuid, newStatus, newVersion);
            // The row returned by EditableVersion is tracked, so this assignment is saved by the
            // next line.
            form.FormDataJson = formDataJson;
            SaveDbChanges("Form " + formInstanceGuid + " updated", 0);
            return form;
        }

        /// <summary>
        /// Status 3 (signed) counts one more signature present; any other status clears the count.
        /// </summary>
        public FormDatum UpdateFormStatus(Guid formInstanceGuid, int newStatus, bool newVersion)
        {
            FormDatum form = EditableVersion(formInstanceGuid, newStatus, newVersion);
            // A form with SignaturesPresent 1 set to status 3 gets 2; because the copy carries the
            // count, the same holds with newVersion. Any other status gives 0.
            form.SignaturesPresent = newStatus == 3 ? form.SignaturesPresent + 1 : 0;
            SaveDbChanges("Form " + formInstanceGuid + " status set to " + newStatus, 0);
            return form;
        }

        private FormDatum EditableVersion(Guid formInstanceGuid, int newStatus, bool newVersion)
        {
            // First throws when no row has this FormInstanceGuid.
            FormDatum form = GetForm(formInstanceGuid, false).First();
            int userId = GetCurrentUser();
            if (newVersion)
            {
                // The older row stays as it is, as history. The copy carries over data, label and
                // signature counts, and gets a new FormVersionGuid and the current user as
                // creator.
                form = new FormDatum
                {
                    FormInstanceGuid = form.FormInstanceGuid,
                    FormVersionGuid = Guid.NewGuid(),
                    Version = form.Version + 1,
                    Record = form.Record,
                    FormType = form.FormType,
                    FormOrder = form.FormOrder,
                    FormOrderSubIndex = form.FormOrderSubIndex,
                    FormData = form.FormData,
                    FormDataJson = form.FormDataJson,
                    FormLabel = form.FormLabel,
                    SignaturesRequired = form.SignaturesRequired,
                    SignaturesPresent = form.SignaturesPresent,
                    CreatedBy = userId,
                    DateCreated = DateTime.Now
                };
                // The added row is stored by the caller's SaveDbChanges, not here.
                thisdbContext.FormData.Add(form);
            }
            // Status and modifier go onto the new copy, or onto the newest row itself when
            // newVersion is false.
            form.FormStatus = newStatus;
            form.ModifiedBy = userId;
            form.DateLastModified = DateTime.Now;
            return form;
        }

        private IQueryable<FormDatum> Newest(IQueryable<FormDatum> forms)
        {
            // This is a correlated subquery. For rows with versions 1, 2 and 3 of one instance,
            // only version 3 passes.
            return forms.Where(f => f.Version == thisdbContext.FormData.Where(o => o.FormInstanceGuid == f.FormInstanceGuid).Max(o => o.Version));
        }
    }
}
