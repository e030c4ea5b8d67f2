using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Keeps each user's grid filters in the profile's FilterSettings JSON: a list of one-entry
    /// dictionaries, module name to its filter predicates.
    /// </summary>
    public class FilterManagement : TissueManagementBaseClass
    {
        public FilterManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public List<Dictionary<string, List<PredicateModel<object>>>> ReadFilters(UserProfile profile, string settingModuleName)
        {
            return All(profile?.FilterSettings).Where(d => d.ContainsKey(settingModuleName)).ToList();
        }

        /// <summary>The modules in json replace their stored entries; other modules stay.</summary>
        public void StoreFilters(int userId, string json)
        {
            var profile = thisdbContext.UserProfiles.Where(p => p.UserAccountId == userId).FirstOrDefault();
            if (profile == null)
                return;
            var changed = All(json);
            var all = All(profile.FilterSettings);
            all.RemoveAll(d => d.Keys.Any(k => changed.Any(c => c.ContainsKey(k))));
            all.AddRange(changed);
            profile.FilterSettings = System.Text.Json.JsonSerializer.Serialize(all);
            SaveDbChanges("Filters of user " + userId + " stored", 0);
        }

        private static List<Dictionary<string, List<PredicateModel<object>>>> All(string json) => string.IsNullOrEmpty(json)
            ? new List<Dictionary<string, List<PredicateModel<object>>>>()
            : System.Text.Json.JsonSerializer.Deserialize<List<Dictionary<string, List<PredicateModel<object>>>>>(json);
    }
}

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Misc
{
    /// <summary>
    /// Grid settings of a user (column widths per module) from the profile's GeneralLayoutSettings
    /// JSON: a list of dictionaries, module name to column header to width.
    /// </summary>
    public static class SyncHelper
    {
        /// <summary>The settings of the user account with this id; null when there are none.</summary>
        public static List<Dictionary<string, Dictionary<string, string>>> loadSyncSettings(string employeeId)
        {
            if (!int.TryParse(employeeId, out int userId))
                return null;
            using var db = new CorneaBankDb1Context();
            var json = db.UserProfiles.Where(p => p.UserAccountId == userId).Select(p => p.GeneralLayoutSettings).FirstOrDefault();
            return string.IsNullOrEmpty(json) ? null : System.Text.Json.JsonSerializer.Deserialize<List<Dictionary<string, Dictionary<string, string>>>>(json);
        }
    }
}
