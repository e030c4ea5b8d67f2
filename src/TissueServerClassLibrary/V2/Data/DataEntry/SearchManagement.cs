/*
 * Turns a grid search term into a Syncfusion Query over fifteen record columns and, on request,
 * saves the term in the current user's profile. ReadSearchSettings sets _settingModuleName, which
 * StoreSearch later uses as the dictionary key. It has to run first, or the search is stored under
 * the key "". Stored settings are read and written with System.Text.Json.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Builds the record grid's query from a search term and keeps each user's last search per
    /// module in the profile's SearchSettings JSON (one-entry dictionaries keyed by module name).
    /// </summary>
    public class SearchManagement : TissueManagementBaseClass
    {
        /// <summary>
        /// These are passed to Query.Search as the columns the term is matched against.
        /// </summary>
        private static readonly string[] SearchFields = { "RecordLabel", "TypeRecordId", "RecordLabelText1", "RecordLabelText2", "RecordLabelText3",
            "RecordLabelText4", "RecordLabelText5", "RecordLabelText6", "RecordLabelText7", "RecordLabelText8", "CalculatedColumn1", "CalculatedColumn2",
            "CalculatedColumn3", "CalculatedColumn4", "CalculatedColumn5" };

        public string _settingModuleName { get; set; }
        /// <summary>
        /// This is set only after a search has been written, and nothing here resets it.
        /// </summary>
        public bool searchIsStoredToDB { get; set; }
        public bool isPageLoad { get; set; }

        public SearchManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// Records holding the term in their label, id, label texts or calculated columns; with
        /// storeSearch the term is kept as the user's search of _settingModuleName.
        /// </summary>
        public Query OnInputAkten2(string term, SfGrid<Record> grid, bool storeSearch)
        {
            if (storeSearch)
                StoreSearch(term);
            // The query is returned whether or not the term was stored, so the grid filters even
            // when the user has no profile.
            return new Query().Search(term, SearchFields);
        }

        public List<Dictionary<string, SearchedEventArgs>> ReadSearchSettings(UserProfile UProf, string settingModuleName)
        {
            _settingModuleName = settingModuleName;
            if (string.IsNullOrEmpty(UProf?.SearchSettings))
                return new List<Dictionary<string, SearchedEventArgs>>();
            // Entries of other modules are dropped, so the result holds only the dictionaries
            // keyed by this module name.
            return System.Text.Json.JsonSerializer.Deserialize<List<Dictionary<string, SearchedEventArgs>>>(UProf.SearchSettings)
                .Where(d => d.ContainsKey(settingModuleName)).ToList();
        }

        private void StoreSearch(string term)
        {
            var profile = thisdbContext.UserProfiles.Where(p => p.UserAccountId == GetCurrentUser()).FirstOrDefault();
            // A user without a profile gets no stored search, and searchIsStoredToDB keeps its
            // value.
            if (profile == null)
                return;
            var all = string.IsNullOrEmpty(profile.SearchSettings) ? new List<Dictionary<string, SearchedEventArgs>>()
                : System.Text.Json.JsonSerializer.Deserialize<List<Dictionary<string, SearchedEventArgs>>>(profile.SearchSettings);
            // Replacing rather than appending keeps one entry per module: [{A},{B}] stored for A
            // becomes [{B},{A new}].
            all.RemoveAll(d => d.ContainsKey(_settingModuleName ?? ""));
            all.Add(new Dictionary<string, SearchedEventArgs> { { _settingModuleName ?? "", new SearchedEventArgs { SearchText = term } } });
            profile.SearchSettings = System.Text.Json.JsonSerializer.Serialize(all);
            SaveDbChanges("Search of " + _settingModuleName + " stored", 0);
            searchIsStoredToDB = true;
        }
    }
}
