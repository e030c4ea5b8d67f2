/*
 * Stores and recalls the record filter a user last applied in a module, kept as JSON in the
 * current user's profile. Both public methods load the profile of the user from GetCurrentUser and
 * read the whole module-to-filter dictionary. They use _settingModuleName as the key, so it must
 * be set before either call. InternalFilterCompleted rewrites and saves the full JSON;
 * applyInternalFilter only reads.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Keeps each user's applied record filter per module in the profile's InternalFilterSettings
    /// JSON: module name to the filter's id and display name.
    /// </summary>
    public class InternalFilterManagement : TissueManagementBaseClass
    {
        /// <summary>
        /// Key into the stored dictionary; a null name is used as the empty string.
        /// </summary>
        public string _settingModuleName { get; set; }
        public int RecordFilterStatus { get; set; } = -1;

        public InternalFilterManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// The id of the filter stored for the module (its display name into displayText), or -1.
        /// </summary>
        public int applyInternalFilter(ref string displayText)
        {
            var stored = Read(Profile());
            // An unknown module, or no profile at all (Read then gives an empty dictionary),
            // returns -1 and leaves displayText as it was.
            if (!stored.TryGetValue(_settingModuleName ?? "", out var filter))
                return -1;
            displayText = filter.RecordFilterDisplayName;
            return filter.RecordFilterId;
        }

        public void InternalFilterCompleted(RecordFilter filter, bool internalFilterApplied)
        {
            var profile = Profile();
            // Nothing is written unless the filter was actually applied and the user has a
            // profile.
            if (profile == null || !internalFilterApplied)
                return;
            var stored = Read(profile);
            // Only id, display name, type and status are kept; an existing entry for the module is
            // replaced.
            stored[_settingModuleName ?? ""] = new RecordFilter { RecordFilterId = filter.RecordFilterId, RecordFilterDisplayName = filter.RecordFilterDisplayName, RecordType = filter.RecordType, RecordStatus = filter.RecordStatus };
            profile.InternalFilterSettings = System.Text.Json.JsonSerializer.Serialize(stored);
            SaveDbChanges("Internal filter of " + _settingModuleName + " stored", 0);
        }

        private UserProfile Profile() => thisdbContext.UserProfiles.Where(p => p.UserAccountId == GetCurrentUser()).FirstOrDefault();

        private static Dictionary<string, RecordFilter> Read(UserProfile profile) =>
            string.IsNullOrEmpty(profile?.InternalFilterSettings) ? new Dictionary<string, RecordFilter>()
                : System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, RecordFilter>>(profile.InternalFilterSettings);
    }
}
