/*
 * Holds a form version Guid and two integer counts, with no logic or checks tying them together.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic
{
    public class FormValidationSummary
    {
        public Guid FormVersionGuid { get; set; }
        public int DataPointInputEditChecks { get; set; }
        public int FormFailedInputChecks { get; set; }
    }
}
