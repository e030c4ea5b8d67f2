/*
 * Settable holder grouping audit details for logging: a record number that starts as an empty
 * string, single and multiple detail texts, module and source names, and the record object.
 */
namespace PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging
{
    public class AuditLogInformation
    {
        public string RecordNumber { get; set; } = "";

        public string InformationDetail { get; set; }
            
        public string ModuleName { get; set; }
            
        public string[] InformationDetails { get; set; }
            
        public string _logSourceName { get; set; }
    
        public object RecordObject { get; set; }
    }
}
