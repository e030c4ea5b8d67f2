/*
 * Plain data holder pairing a form version Guid with two settable integer counts.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    public class FormValidationSummary
    {
        public Guid FormVersionGuid { get; set; }
        public int DataPointInputEditChecks { get; set; }
        public int FormFailedInputChecks { get; set; }

        /// <summary>
        /// Leaves Guid.Empty and zero counts until set.
        /// </summary>
        public FormValidationSummary()
        {

        }
    }
}
