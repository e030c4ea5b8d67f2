/*
 * Counts per form version: edit check data points, failed input checks, total and open manual
 * queries, and checked and unchecked counts for Sdvgroup1 and Sdvgroup2, all as non-null ints.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormInputCheckResultsSummary
{
    public int FormVersionId { get; set; }

    public Guid FormVersionGuid { get; set; }

    public int DataPointInputEditChecks { get; set; }

    public int FormFailedInputChecks { get; set; }

    public int ManualQueryCountTotal { get; set; }

    public int ManualQueryCountOpen { get; set; }

    public int Sdvgroup1Unchecked { get; set; }

    public int Sdvgroup2Unchecked { get; set; }

    public int Sdvgroup1Checked { get; set; }

    public int Sdvgroup2Checked { get; set; }
}
