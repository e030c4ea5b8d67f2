/*
 * Defines plain data holders with no behavior of their own. AllocatedMatchingRecordObject flattens
 * one matching into a single row. For each of the recipient, transplantat, spender and OP records,
 * it carries ids, identifiers and attached form data as separate properties. MatchingDataObject
 * gathers lookup lists, record sets, record types, form data and current selections in one object,
 * and keeps a list of the flattened rows. DDLMatchingStatus pairs an integer id with a string
 * value. Nothing here loads, checks or links data, so every value is whatever the assigning code
 * puts in.
 */
using System;
using System.Collections.Generic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    /// <summary>
    /// The spender side is thinner than the other three: it has only an id, an identifier and form
    /// data, with no type, status, label, audit or associated-record fields.
    /// </summary>
    public class AllocatedMatchingRecordObject
    {
        public int MatchingId { get; set; }
        public long RecipientRecordId {  get; set; }
        public long TransplantatRecordId { get; set; }
        public long SpenderRecordId { get; set; }
        public long OPRecordId {  get; set; }
        public int OPRecordType {  get; set; }
        public int RecipientRecordType { get; set; }
        public int TransplantatRecordType { get; set; }

        /// <summary>
        /// These audit stamps and the int creator and modifier ids are non-nullable value types, so
        /// they cannot signal "unset"; until assigned they hold DateTime.MinValue or 0.
        /// </summary>
        public DateTime TransplantatRecordDateCreated {  get; set; } 
        public DateTime RecipientRecordDateCreated { get; set; }
        public DateTime OPRecordDateCreated { get; set;}
        public int TransplantatRecordCreatedBy { get; set; }
        public int RecipientRecordCreatedBy {  get; set; }
        public int OPRecordCreatedBy {  get; set; }
        public DateTime TransplantatRecordDateLastMod { get; set; }
        public DateTime RecipientRecordDateLastMod { get; set; }
        public DateTime OPRecordDateLastMod {  get; set; }

        public DateTime ShortCutCreatedAt { get; set; }

        public Guid RecipientRecordUniqueIdendtifier { get; set; }
        public Guid TransplantatRecordUniqueIdendtifier { get; set; }
        public Guid SpenderRecordUniqueIdendtifier { get; set; }
        public Guid OPRecordUniqueIdendtifier { get; set; }


        /// <summary>
        /// Each form-data list starts empty, so it can be enumerated without a null check unless a
        /// caller replaces it with null.
        /// </summary>
        public List<FormDatum> FormDataOfRecipient { get; set; } = new List<FormDatum>();
        public List<FormDatum> FormDataOfTransplantat { get; set; } = new List<FormDatum>();
        public List<FormDatum> FormDataOfSpender { get; set; } = new List<FormDatum>();
        public List<FormDatum> FormDataOfOP { get; set; } = new List<FormDatum>();


        public int ShortcutCreatedBy {  get; set; }
        public int TransplantatRecordDateLastModBy {  get; set; }
        public int RecipientRecordDateLastModBy {  get; set; }
        public int OPRecordDateLastModBy {  get; set; }


        public int RecipientRecordStatus {  get; set; }
        public int TransplantatRecordStatus { get; set; } 
        public int OPRecordStatus { get; set; }

        /// <summary>
        /// Unlike the identifier properties above, these are nullable, so a record with no
        /// association can hold null instead of a default Guid.
        /// </summary>
        public Guid? RecipientAssociatedRecordGuid {  get; set; }
        public Guid? OPAssociatedRecordGuid {  get; set; }
        public Guid? TransplantatAssociatedRecordGuid {  get; set; }

        /// <summary>
        /// The labels and the logon name have no initializer and stay null until assigned.
        /// </summary>
        public string TransplantatRecordLabel { get; set; }
        public string RecipientRecordLabel { get; set; }
        public string OPRecordLabel {  get; set; }

        public string MatchingCreatedByLogonName {  get; set; }

    }

    public class MatchingDataObject
    {
        public List<FormSelectionList> FormSelectionLists { get; set; } = new List<FormSelectionList>();
        public List<FormSelectionListItem> FormSelectionListItems { get; set; } = new List<FormSelectionListItem>();
        /// <summary>
        /// Unlike the other lists in this class, these two have no initializer, so they are null
        /// until a caller sets them.
        /// </summary>
        public List<RecordStatusValue> RecordStatusValues { get; set; }
        public List<UserAccount> UserAccounts { get; set; }

        public List<FormDatum> recipientFormData { get; set; } = new List<FormDatum>();
        public List<FormDatum> transplantatFormData { get; set; } = new List<FormDatum>();
        public List<FormDatum> opFormData { get; set; } = new List<FormDatum>();
        public List<FormDatum> AllForms { get; set; } = new List<FormDatum>();

        /// <summary>
        /// The record collections are independent lists; nothing here keeps the per-kind lists in
        /// step with AllRecords.
        /// </summary>
        public List<Record> AllRecords { get; set; } = new List<Record>();
        public List<Record> AllRecordsOfType { get; set; } = new List<Record>();
        public List<Record> AllRecordsOfRecipients { get; set; } = new List<Record>();
        public List<Record> AllRecordsOfOPs { get; set; } = new List<Record>();
        public List<Record> AllRecordsOfTransplantats { get; set; } = new List<Record>();
        public List<Record> AllRecordsOfSpenders { get; set; } = new List<Record>();

        public Guid RecipientRecordUniqueIdendtifier { get; set; }
        public Guid TransplantatRecordUniqueIdendtifier { get; set; }
        public Guid SpenderRecordUniqueIdendtifier { get; set; }
        public Guid OPRecordUniqueIdendtifier { get; set; }

        public List<FormDatum> FormDataOfRecipient { get; set; } = new List<FormDatum>();
        public List<FormDatum> FormDataOfTransplantat { get; set; } = new List<FormDatum>();
        public List<FormDatum> FormDataOfSpender { get; set; } = new List<FormDatum>();
        public List<FormDatum> FormDataOfOP { get; set; } = new List<FormDatum>();


        /// <summary>
        /// As with the record lists, these record-type lists are separate and not kept in step with
        /// AllRecordTypes.
        /// </summary>
        public List<RecordType> AllRecordTypes { get; set; } = new List<RecordType>();
        public List<RecordType> AllRecipientRecordTypes { get; set; } = new List<RecordType>();
        public List<RecordType> AllOPRecordTypes { get; set; } = new List<RecordType>();
        public List<RecordType> AllTransplantatRecordTypes { get; set; } = new List<RecordType>();

        public List<FormType> AllFormTypes { get; set; } = new List<FormType>();
        public List<RecordFormMembership> RecordTypeFormTypeMemberships { get; set; } = new List<RecordFormMembership>();


        /// <summary>
        /// The single-object export and selection properties start null and must be assigned before
        /// any member is read.
        /// </summary>
        public FormType exportFormType { get; set; }
        public FormDatum exportRecipientFormDatum { get; set; }
        public RecordType exportRecordType { get; set; }

        public RecordType SelectedRecipientRecordType { get; set; }
        public RecordType SelectedTransplantatRecordType { get; set; }
        public RecordType SelectedOPRecordType { get; set; }
        public Record SelectedRecord { get; set; }

        public RecordHtmlTemplate RecordHtmlTemplate { get; set; }

        public FormHtmlTemplate FormHtmlTemplate { get; set; }

        /// <summary>
        /// This array has no initializer and is null until set.
        /// </summary>
        public FormValidationSummary[] SelectedRecordFormValidationSummary { get; set; }

        public List<FormDatum> AllFormsOfRecipientRecord { get; set; } = new List<FormDatum>();
        public List<FormDatum> AllFormsOfTransplantatRecord { get; set; } = new List<FormDatum>();
        public List<FormDatum> AllFormsOfOPRecord { get; set; } = new List<FormDatum>();

        /// <summary>
        /// Holds rows of the flattened type above, with one object per matching entry added by the
        /// filling code.
        /// </summary>
        public List<AllocatedMatchingRecordObject> AllAllocatedMatchingRecords { get; set; } = new List<AllocatedMatchingRecordObject>();

    }

    /// <summary>
    /// A bare id and value pair with no rule tying either field to a particular status.
    /// </summary>
    public class DDLMatchingStatus
    {
        public int id { get; set; }
        public string value { get; set; }

    }
}
