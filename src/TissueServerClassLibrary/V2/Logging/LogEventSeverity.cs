/*
 * Severity levels for logged events, where a larger number means more severe, from Debug at 1 to
 * Exception at 2000.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Logging
{
    public enum LogEventSeverity
    {
        Exception = 2000,
        Critical = 1000,
        SecurityError = 700,
        Error = 500,
        SecurityWarning = 250,
        Warning = 200,
        SecurityInfo = 150,
        Information = 100, 
        Debug = 1
    }
}
