/*
 * Carries counts for one form version: data point and failed input checks, total and open manual
 * queries, and checked and unchecked counts for two numbered groups. All of them are plain ints
 * with no links to other types.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormInputCheckResultsSummary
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
