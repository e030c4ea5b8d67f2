/*
 * Looks up audit event message text by key in a compiled resource set; ResourceManager.GetString
 * uses the current UI culture and returns null for an unknown key.
 */
namespace PelleNia.TissueServer.TissueServerAuditingClassLibrary
{
    public class PublicEventMessages
    {
        public PublicEventMessages()
        {            
        }

        public string GetString(string key)
        {
            return PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary.CorneaDB01_Audit_Resources.CorneaDB01_Audit_EventMessages.ResourceManager.GetString(key);            
        }
    }
}
