using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    public class UserSettingsManagement : TissueManagementBaseClass
    {
        public UserSettingsManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// The settings of the signed-in user; a new, unsaved row when there are none yet.
        /// </summary>
        public UserSetting GetCurrentUserSetting()
        {
            var userId = GetCurrentUser();
            return thisdbContext.UserSettings.Where(s => s.UserId == userId).FirstOrDefault() ?? new UserSetting { UserId = userId };
        }

        /// <summary>
        /// Stores a setting returned by GetCurrentUserSetting.
        /// </summary>
        public void Save(UserSetting setting)
        {
            if (setting.UserSettingsId == 0)
                thisdbContext.UserSettings.Add(setting);
            SaveDbChanges("User settings of user " + setting.UserId + " saved", 0);
        }
    }
}
