using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// The user accounts.
    /// </summary>
    public class UserManagement : EntityManagement<UserAccount>
    {
        public UserManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// The id of the account with this logon name (the name the web request signs in with), or 0.
        /// </summary>
        public int GetUserIdByHttpName(string userName)
        {
            return thisdbContext.UserAccounts.Where(u => u.LogonName == userName).Select(u => u.Id).FirstOrDefault();
        }
    }

    public class UserAccountTypeManagement : EntityManagement<UserAccountType>
    {
        public UserAccountTypeManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }
    }
}
