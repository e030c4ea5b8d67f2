using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    public class UserProfileManagement : TissueManagementBaseClass
    {
        public UserProfileManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// The profile of the user account with this id, or null.
        /// </summary>
        public UserProfile getUserProfile(int id)
        {
            return thisdbContext.UserProfiles.Where(p => p.UserAccountId == id).FirstOrDefault();
        }

        /// <summary>
        /// Copies the values of profile onto the stored profile with this id; profile may come from
        /// another context.
        /// </summary>
        public void Update(int id, UserProfile profile)
        {
            var storedProfile = thisdbContext.UserProfiles.Where(p => p.Id == id).First();
            thisdbContext.Entry(storedProfile).CurrentValues.SetValues(profile);
            SaveDbChanges("User profile " + id + " updated", 0);
        }
    }
}
