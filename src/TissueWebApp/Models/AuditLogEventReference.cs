/*
 * Describes one audit event by its event number and program module, with a required title and an
 * optional description.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class AuditLogEventReference
{
    public int Id { get; set; }

    public int AuditLogEventId { get; set; }

    public int ProgramModule { get; set; }

    public string EventTitle { get; set; } = null!;

    public string? EventDescription { get; set; }
}
