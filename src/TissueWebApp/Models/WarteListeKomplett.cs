/*
 * Flattens two records of the same shape into one row: every Op-prefixed property has an
 * Empf-prefixed twin with the same suffix and type, so each column on one side can be matched to
 * the other by its suffix.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models
{
    public class WarteListeKomplett
    {
        /// <summary>
        /// Record number, identifier, creation and modification stamps, type and status are value
        /// types, so an unset one reads as zero, an empty Guid or the minimum date rather than
        /// null.
        /// </summary>
        public long OpRecordNumber { get; set; }
        public Guid OpRecordUniqueIdentifier { get; set; }
        public DateTime OpDateCreated { get; set; }
        public int OpRecordType { get; set; }
        public int OpCreatedBy { get; set; }
        public DateTime OpDateLastModified { get; set; }
        public int OpLastModifiedBy { get; set; }
        public string OpRecordLabel { get; set; }
        public int OpRecordStatus { get; set; }
        public string OpRecordLabelText1 { get; set; }
        public string OpRecordLabelText2 { get; set; }
        public string OpRecordLabelText3 { get; set; }
        public string OpRecordLabelText4 { get; set; }
        public string OpRecordLabelText5 { get; set; }
        public string OpRecordLabelText6 { get; set; }
        public string OpRecordLabelText7 { get; set; }
        public string OpRecordLabelText8 { get; set; }
        /// <summary>
        /// The fifth calculated column sits between the label texts and the label dates rather than
        /// with columns one to four, and the Empf group keeps the same placement.
        /// </summary>
        public string OpCalculatedColumn5 { get; set; }
        /// <summary>
        /// The two label dates are nullable, unlike the creation and modification dates, so either
        /// may be absent.
        /// </summary>
        public DateTime? OpRecordLabelDate1 { get; set; }
        public DateTime? OpRecordLabelDate2 { get; set; }
        public string OpCalculatedColumn1 { get; set; }
        public string OpCalculatedColumn2 { get; set; }
        public string OpCalculatedColumn3 { get; set; }
        public string OpCalculatedColumn4 { get; set; }
        /// <summary>
        /// Nullable, so this Guid may be absent for the Op record.
        /// </summary>
        public Guid? OpAssociatedRecordGuid { get; set; }
        /// <summary>
        /// The Empf group starts here and repeats the Op group's properties in the same order and
        /// with the same types.
        /// </summary>
        public long EmpfRecordNumber { get; set; }
        public Guid EmpfRecordUniqueIdentifier { get; set; }
        public DateTime EmpfDateCreated { get; set; }
        public int EmpfRecordType { get; set; }
        public int EmpfCreatedBy { get; set; }
        public DateTime EmpfDateLastModified { get; set; }
        public int EmpfLastModifiedBy { get; set; }
        public string EmpfRecordLabel { get; set; }
        public int EmpfRecordStatus { get; set; }
        public string EmpfRecordLabelText1 { get; set; }
        public string EmpfRecordLabelText2 { get; set; }
        public string EmpfRecordLabelText3 { get; set; }
        public string EmpfRecordLabelText4 { get; set; }
        public string EmpfRecordLabelText5 { get; set; }
        public string EmpfRecordLabelText6 { get; set; }
        public string EmpfRecordLabelText7 { get; set; }
        public string EmpfRecordLabelText8 { get; set; }
        public string EmpfCalculatedColumn5 { get; set; }
        public DateTime? EmpfRecordLabelDate1 { get; set; }
        public DateTime? EmpfRecordLabelDate2 { get; set; }
        public string EmpfCalculatedColumn1 { get; set; }
        public string EmpfCalculatedColumn2 { get; set; }
        public string EmpfCalculatedColumn3 { get; set; }
        public string EmpfCalculatedColumn4 { get; set; }
        public Guid? EmpfAssociatedRecordGuid { get; set; }
    }
}
