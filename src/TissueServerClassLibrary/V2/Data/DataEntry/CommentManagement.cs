using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// One comment on a record. A draft (IsAutoSaved) holds what its author is typing; a deleted
    /// comment stays stored with IsDeletedEntryRemovedFromDisplay set.
    /// </summary>
    public class Kommentare
    {
        public string KommtarIdentifier { get; set; }
        public string SelectedRecordGuid { get; set; }
        public string Kommentar { get; set; }
        public string Anwender { get; set; }
        public DateTime Datum { get; set; }
        public bool IsAutoSaved { get; set; }
        public bool IsDeletedEntryRemovedFromDisplay { get; set; }
    }

    /// <summary>The panel of the comments form (form type 34): {"panels":[{"Kommentare":[…]}]}.</summary>
    public class panels
    {
        public List<Kommentare> Kommentare { get; set; } = new List<Kommentare>();
    }

    /// <summary>Audit event numbers of the recipients' comments, beside the hard-coded 901 (saved) and 903 (autosaved).</summary>
    public enum AuditEvent
    {
        RECORD_COMMENT_EMPFAENGER_DELETED = 902,
        RECORD_COMMENT_EMPFAENGER_RESTORED = 904
    }

    /// <summary>
    /// The comments of a record, kept as the list in its comments form (form type 34).
    /// </summary>
    public class CommentManagement : TissueManagementBaseClass
    {
        public const int CommentFormType = 34;

        public bool doUpdateOnEmptyKommentarIdentifier { get; set; }
        public List<Kommentare> _commentsBufferForOldEntriesWOKommentarIdentifier { get; set; }
        public bool mgmtTMPforAssigningIdentifiersToErronousCommentsIsRequested { get; set; }
        public WarteListeKomplett _SelectedRecordWzlBuffer { get; set; }
        public bool? DeleteButtonDisplayStatus { get; private set; }

        public CommentManagement(IHttpContextAccessor accessor, IAuthorizationService authorizationService) : base(accessor)
        {

        }

        public void setDeleteButtonDisplayStatus(bool? status)
        {
            DeleteButtonDisplayStatus = status;
        }

        /// <summary>
        /// The record's comments, newest first, without drafts (and without deleted ones unless
        /// includeDeleted and not hideDeleted); patientComment gets the current user's draft. Older
        /// entries without identifier get one; they are kept in the buffer until stored.
        /// </summary>
        public void Preview(long recordNumber, WarteListeKomplett rec, ref List<Kommentare> comments, Kommentare currentEditing, ref string patientComment, bool? includeDeleted, bool? hideDeleted)
        {
            var all = Read(recordNumber);
            var withoutIdentifier = all.Where(c => string.IsNullOrEmpty(c.KommtarIdentifier)).ToList();
            foreach (var c in withoutIdentifier)
            {
                c.KommtarIdentifier = Guid.NewGuid().ToString();
                c.SelectedRecordGuid ??= rec.EmpfRecordUniqueIdentifier.ToString();
            }
            if (withoutIdentifier.Count > 0)
            {
                doUpdateOnEmptyKommentarIdentifier = true;
                mgmtTMPforAssigningIdentifiersToErronousCommentsIsRequested = true;
                _commentsBufferForOldEntriesWOKommentarIdentifier = all;
            }
            bool showDeleted = includeDeleted == true && hideDeleted != true;
            comments = all.Where(c => !c.IsAutoSaved && (showDeleted || !c.IsDeletedEntryRemovedFromDisplay)).OrderByDescending(c => c.Datum).ToList();
            var draft = Draft(all);
            if (draft != null)
                patientComment = draft.Kommentar;
        }

        /// <summary>
        /// Autosave keeps text as the user's draft; a manual save turns the draft (or a new entry)
        /// into a comment and empties editText. buffer gets the shown comments, current the entry.
        /// </summary>
        public void AddComment(string text, long recordNumber, WarteListeKomplett rec, ref List<Kommentare> buffer, ref Kommentare current, ref string editText, bool isAutoSave)
        {
            var all = Read(recordNumber);
            var entry = Draft(all);
            if (entry == null)
            {
                entry = new Kommentare { KommtarIdentifier = Guid.NewGuid().ToString(), SelectedRecordGuid = rec.EmpfRecordUniqueIdentifier.ToString(), Anwender = UserName() };
                all.Add(entry);
            }
            entry.Kommentar = text;
            entry.Datum = DateTime.Now;
            entry.IsAutoSaved = isAutoSave;
            if (!isAutoSave)
                editText = "";
            Write(recordNumber, all, !isAutoSave);
            current = entry;
            buffer = all.Where(c => !c.IsAutoSaved && !c.IsDeletedEntryRemovedFromDisplay).OrderByDescending(c => c.Datum).ToList();
        }

        /// <summary>
        /// Stores the deleted state of the given comments on the record of _SelectedRecordWzlBuffer;
        /// a list with newly given identifiers replaces the stored one.
        /// </summary>
        public void setEntryStatusComment(List<Kommentare> comments, long recordNumber)
        {
            long target = _SelectedRecordWzlBuffer?.EmpfRecordNumber ?? recordNumber;
            var all = Read(target);
            if (doUpdateOnEmptyKommentarIdentifier)
                all = comments;
            else
                foreach (var c in comments)
                    foreach (var stored in all.Where(s => s.KommtarIdentifier == c.KommtarIdentifier))
                        stored.IsDeletedEntryRemovedFromDisplay = c.IsDeletedEntryRemovedFromDisplay;
            Write(target, all, true);
            doUpdateOnEmptyKommentarIdentifier = false;
        }

        /// <summary>
        /// Version 1 comments have no KommtarIdentifier (nor record GUID); version 2 gives each one,
        /// as Preview does for the page, and stores the form again.
        /// </summary>
        public void ConvertFormV1ToV2(FormDatum commentsForm, Guid recordUniqueIdentifier)
        {
            var all = Read(commentsForm.Record);
            var withoutIdentifier = all.Where(c => string.IsNullOrEmpty(c.KommtarIdentifier)).ToList();
            foreach (var c in withoutIdentifier)
            {
                c.KommtarIdentifier = Guid.NewGuid().ToString();
                c.SelectedRecordGuid ??= recordUniqueIdentifier.ToString();
            }
            if (withoutIdentifier.Count > 0)
                Write(commentsForm.Record, all, true);
        }

        private Kommentare Draft(List<Kommentare> all) => all.FirstOrDefault(c => c.IsAutoSaved && c.Anwender == UserName());

        private string UserName() => accessor?.HttpContext?.User?.Identity?.Name;

        private FormDatum Form(long recordNumber) => new FormsManagement(accessor).GetFormsPerType(recordNumber, CommentFormType).FirstOrDefault();

        private List<Kommentare> Read(long recordNumber)
        {
            var json = Form(recordNumber)?.FormDataJson;
            if (string.IsNullOrEmpty(json))
                return new List<Kommentare>();
            return JsonConvert.DeserializeAnonymousType(json, new { panels = new List<panels>() }).panels?.FirstOrDefault()?.Kommentare ?? new List<Kommentare>();
        }

        /// <summary>Saves the list into the record's comments form, made on the first comment.</summary>
        private void Write(long recordNumber, List<Kommentare> all, bool newVersion)
        {
            var form = Form(recordNumber);
            string json = JsonConvert.SerializeObject(new { panels = new[] { new panels { Kommentare = all } } });
            var fmgmt = new FormsManagement(accessor);
            if (form != null)
            {
                fmgmt.UpdateForm(form.FormInstanceGuid, (int)EnrollmentStatus.Saved, json, newVersion);
                return;
            }
            int userId = GetCurrentUser();
            thisdbContext.FormData.Add(new FormDatum { FormType = CommentFormType, FormInstanceGuid = Guid.NewGuid(), FormVersionGuid = Guid.NewGuid(), Version = 1, FormStatus = (int)EnrollmentStatus.Saved,
                Record = recordNumber, FormData = "", FormLabel = "", FormDataJson = json, CreatedBy = userId, DateCreated = DateTime.Now, ModifiedBy = userId, DateLastModified = DateTime.Now });
            SaveDbChanges("Comments form added to record " + recordNumber, 0);
        }
    }
}
