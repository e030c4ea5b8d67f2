/*
 * Numeric severity levels for events; Success and Failure sit apart at 100 and 101.
 */
namespace PelleNia.TissueServer.TissueServerAuditingClassLibrary
{
    public enum EventSeverity
    {
        
        Debug = 1,
        Informational = 2,
        Warning = 3,
        Error = 4,
        Critical = 5,
        Success = 100,
        Failure = 101,
    }
}
