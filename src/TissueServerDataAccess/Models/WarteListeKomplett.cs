/*
 * Entity that puts two records side by side in one row: properties prefixed Op describe one record
 * and those prefixed Empf another, each with number, Guid, type, status, creating and modifying
 * user and dates, label texts, label dates and calculated columns. WaitingTime is a nullable int
 * next to them. The class declares no Id property and no navigations, so its rows link to nothing
 * through this class.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class WarteListeKomplett
{
    /// <summary>
    /// Nullable, so a row may carry no waiting time.
    /// </summary>
    public int? WaitingTime { get; set; }

    /// <summary>
    /// Non-nullable, like the other Op number, Guid, date, type, user and status columns, while the
    /// Op strings and label dates may be null.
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
    /// Declared before the date columns, while calculated columns 1 to 4 follow them, so declared
    /// order does not follow the numbers.
    /// </summary>
    public string OpCalculatedColumn5 { get; set; }

    /// <summary>
    /// The Op side has four label dates while the Empf side has only two, so code mapping both
    /// sides in one loop must stop at two for Empf.
    /// </summary>
    public DateTime? OpRecordLabelDate1 { get; set; }

    public DateTime? OpRecordLabelDate2 { get; set; }

    public DateTime? OpRecordLabelDate3 { get; set; }

    public DateTime? OpRecordLabelDate4 { get; set; }

    public string OpCalculatedColumn1 { get; set; }

    public string OpCalculatedColumn2 { get; set; }

    public string OpCalculatedColumn3 { get; set; }

    public string OpCalculatedColumn4 { get; set; }

    /// <summary>
    /// Nullable Guid, null when the Op record has no associated record.
    /// </summary>
    public Guid? OpAssociatedRecordGuid { get; set; }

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
