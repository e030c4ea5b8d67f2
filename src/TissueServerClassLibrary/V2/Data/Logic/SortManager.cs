using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime;
using System.Text.Json;
using System.Threading.Tasks;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    /// <summary>
    /// Keeps each user's grid sort choices in the profile's SortSettings JSON as a list of
    /// one-entry dictionaries keyed by module name.
    /// </summary>
    public class SortManagement : TissueManagementBaseClass
    {
        protected IHttpContextAccessor _accessor { get; set; }
        public string _settingModuleName { get; set; }
        public bool sortApplied { get; set; }
        protected UserProfile _UProf { get; set; }
        private List<Dictionary<string, SortItem>> _allFoundSortSettings { get; set; }
        private Dictionary<string, SortItem> foundSortSetting = [];
        public bool sortIsStoredToDB { get; set; }
        public bool isPageLoad { get; set; }
        public SortManagement(IHttpContextAccessor accessor) : base(accessor)
        {
            _accessor = accessor;
        }

        //attempts finding a stored sort setting for the current module and applying it if found and returns the found sort setting
        public async Task<SortItem?> applySort()
        {
            //empty sort setting to return(default state - no sort setting found/last stored for the module)
            SortItem? sortItem = null;

            //iterate through all found sort settings and apply the one that matches the module name(there can only be one for the module)
            if (_allFoundSortSettings != null &&_allFoundSortSettings.Count > 0)
            {
                foreach (Dictionary<string, SortItem> sd in _allFoundSortSettings)
                {
                    // Only the first key of each dictionary is compared, which relies on every
                    // dictionary holding exactly one module.
                    if (sd.Keys.First().ToString() == _settingModuleName)
                    {  
                        var item = sd.Values.First();
                        // sortApplied becomes true once the module matches, even when its stored
                        // item is null and nothing is returned.
                        sortApplied = true;
                        if (item != null)
                        {
                            
                            sortItem = item;
                            gridsortDirection = sortItem.sortDirection;
                            break;
                        }
                    }
                }
            }

            //return the found sort setting or null(default state)
            return sortItem;
        }
        public SortDirection gridsortDirection { get; set; }



        //called whenever the grid setting is changed
        public async Task OnSortApplied(SortItem args, bool applied)
        {
            Dictionary<string, SortItem>? foundDict = null;
            //assign all found sort settings to all sort settings dictionary for later reference/adding/deletion if there are any
            if (_allFoundSortSettings != null)
            {
                // The matching dictionary is taken out and added back below, so each module keeps
                // at most one entry.
                foundDict = _allFoundSortSettings.Where(o => o.ContainsKey(_settingModuleName)).FirstOrDefault();
            }
            //it's the first div created, so no profile settings exist yet
            else
            {
                _allFoundSortSettings = [];
            }

            //item that will be either added or updated in the foundfilter setting dictionary
            var newSortItem = args;

            foundDict ??= [];
            try
            {
                string sortSettingsJson;

                //not found any sort setting for current module, so add sort setting
                if (_settingModuleName == null)
                {
                    // This branch runs only when the module name is null, and a null dictionary
                    // key throws; the catch below then swallows it and nothing is stored.
                    Dictionary<string, SortItem> settingsDict = new(){ { _settingModuleName, newSortItem } };
                    _allFoundSortSettings.Add(settingsDict);
                }

                //found sort setting for current module so update it
                else
                {
                    if (foundDict != null)
                        _allFoundSortSettings.Remove(foundDict);

                    // An existing dictionary is updated in place, and a new one is created by the
                    // ??= above when none was found.
                    foundDict[_settingModuleName] = newSortItem;
                    _allFoundSortSettings.Add(foundDict);
                }
                //store allFoundSortsettings where divs not found are not added
                sortSettingsJson = System.Text.Json.JsonSerializer.Serialize(_allFoundSortSettings);

                //if the page is loaded, do not store the filter setting to the database. This is done to prevent rewriting sort settings on load.
                if (!isPageLoad)
                {
                    StoreSort(sortSettingsJson);
                    sortIsStoredToDB = true;
                }
            }
            catch (Exception)
            {
                //exception thrown only when user profile settings can't be updated
            }
        }

        //will read the sort setting with the same module name if found, otherwise null.
        public List<Dictionary<string, SortItem>>? ReadSortSettings(UserProfile UProf, string settingModuleName)
        {
            _settingModuleName = settingModuleName;
            _UProf = UProf;
            //the filtersettings found in the database for the user profile
            List<Dictionary<string, SortItem>> allFoundSortSettings = [];
            try
            {
                UserProfileManagement um = new UserProfileManagement(_accessor);

                if (_UProf != null && _UProf.SortSettings != null && _UProf.SortSettings != "")
                {
                    // Non-empty settings that are not valid JSON throw here, and the catch leaves
                    // the returned list empty.
                    List<Dictionary<string, SortItem>> allSortSettingsDB = System.Text.Json.JsonSerializer.Deserialize<List<Dictionary<string, SortItem>>>(UProf.SortSettings)!;
                    _allFoundSortSettings = [];
                    if (allSortSettingsDB.Count > 0)
                        _allFoundSortSettings = allSortSettingsDB;

                    foreach (var filterSetting in _allFoundSortSettings)
                    {
                        if (filterSetting.ContainsKey(settingModuleName))
                        {
                            // Stores the matching dictionary so RefreshSort can remove it later
                            // even after the list has been replaced.
                            foundSortSetting = filterSetting;
                            break;
                        }
                    }

                    allFoundSortSettings = _allFoundSortSettings;
                }

            }
            catch (Exception)
            {
                //no exception is actually needed to be caught, as this is a normal scenario..
            }

            return allFoundSortSettings;
        }

        /// <summary>
        /// Takes the current module's entry out of the given list and saves the rest, which clears
        /// this module's stored sort.
        /// </summary>
        public void RefreshSort(List<Dictionary<string, SortItem>> allFoundSortSettings)
        {
            _allFoundSortSettings = allFoundSortSettings;
            if (_allFoundSortSettings != null)
            {
                Dictionary<string, SortItem> foundDict = _allFoundSortSettings.Where(o => o.ContainsKey(_settingModuleName)).FirstOrDefault();

                //If filter is null, clear grid filter
                if (foundDict == null)
                {
                    // When the new list has no entry for the module, the earlier match is removed;
                    // Remove compares by reference, so this only succeeds if that same instance is
                    // still in the list.
                    if (foundSortSetting.Count > 0)
                        _allFoundSortSettings.Remove(foundSortSetting);
                }
                else
                {
                    foundSortSetting = foundDict;
                    _allFoundSortSettings.Remove(foundSortSetting);
                }

                string settingsJson = System.Text.Json.JsonSerializer.Serialize(_allFoundSortSettings);
                StoreSort(settingsJson);
            }
        }
        public void StoreSort(string filterJson)
        {
            UserProfileManagement um = new UserProfileManagement(_accessor);

            if (_UProf != null)
            {
                _UProf.SortSettings = filterJson;
                um.Update(_UProf.Id, _UProf);
            }
            else
            {
                // With no profile loaded, profile 1 is used; if that lookup returns null, the next
                // line throws.
                _UProf = um.getUserProfile(1);
                _UProf.SortSettings = filterJson;
                um.Update(_UProf.Id, _UProf);
            }

        }
    }

    public class SortItem
    {
        public string sortedColumn { get; set; }//sorted filter column field name
        public SortDirection sortDirection { get; set; }//sort direction of the sorted column
    }
}
