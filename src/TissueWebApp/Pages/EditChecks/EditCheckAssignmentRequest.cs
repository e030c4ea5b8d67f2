/*
 * Plain data carriers for the edit-check assignment pages: EditCheckAssignmentRequest holds one
 * grid row by its ids and can be duplicated with Copy, while EditCheckAssignmentPreview holds the
 * same assignment with display texts in place of the ids.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{
    /// <summary>
    /// One row of the assignment grid: an EditCheckAssignment together with its EditCheck.
    /// </summary>
    public class EditCheckAssignmentRequest
    {
        public int EditCheckAssignmentId { get; set; }
        public int EditCheckAssignementType { get; set; }
        public int RecordTypeId { get; set; }
        public int FormTypeId { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public int EditCheckSetId { get; set; }
        public int EditCheckId { get; set; }
        public int EditCheckType { get; set; }
        public string EditCheckConfiguration { get; set; }
        public string EditCheckErrorMessage { get; set; }
        public bool EditCheckIsBlocking { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, which here is a full one because every property is
        /// an int, a bool or an immutable string; the copy is a new reference, so editing it leaves
        /// the original row untouched.
        /// </summary>
        public EditCheckAssignmentRequest Copy() => (EditCheckAssignmentRequest)MemberwiseClone();
    }

    /// <summary>The clicked assignment as the preview shows it: names for its ids.</summary>
    public class EditCheckAssignmentPreview
    {
        public string EditCheckAssignementType { get; set; }
        public string RecordType { get; set; }
        public string FormType { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string EditCheckSet { get; set; }
        public string DataInputValidator { get; set; }
        public string EditCheckConfiguration { get; set; }
        public bool EditCheckIsBlocking { get; set; }
        public string EditCheckErrMessage { get; set; }
    }
}
