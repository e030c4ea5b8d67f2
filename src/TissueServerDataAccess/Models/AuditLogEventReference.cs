/*
 * Describes one audit event by its numeric id, program module number, title and description text.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models
{
    public class AuditLogEventReference
    {
        public int Id { get; set; }
        public int AuditLogEventId { get; set; }
        public int ProgramModule { get; set; }
        public string EventTitle { get; set; }
        public string EventDescription { get; set; }

    }
}
