/*
 * Data holder for one waiting-list entry: patient name, record label and number, creation date,
 * days waited, numeric status and form data stored as JSON text.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Statistics.WaitingList
{
    public class WaitingListObject
    {
        public string PatientName { get; set; }
        public string RecordLabel { get; set; }
        public DateTime DateCreated { get; set; }
        public int WaitingPeriodInDays { get; set; }
        public int RecordStatus { get; set; }
        public long RecordNumber { get; set; }
        
        public string FormDataJson { get; set; } 
    }
}
