using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper;

public class CustomizationHelper
{

  [Inject] protected IHttpContextAccessor HttpContextAccessor { get; set; }

  List<SettingsSystem> AllSettings { get; set; }

  SettingsManagement setmgmt { get; set; }
  public CustomizationHelper()
  {
    HttpContextAccessor ??= new Microsoft.AspNetCore.Http.HttpContextAccessor();
    setmgmt = new SettingsManagement(HttpContextAccessor);
    AllSettings = setmgmt.RetrieveAll();
  }

  /// <summary>
  /// Returns an empty string when settings are missing or the key is absent. Keys are compared
  /// case-sensitively, and with duplicate keys the first match wins.
  /// </summary>
  public string GetStringSetting(string key)
  {
    string ret = "";
    if (AllSettings != null)
    {
    foreach (SettingsSystem setting in AllSettings)
    {
      if (setting.ConfigKey == key)
      {
        ret = setting.ConfigValue;
        break;
      }
    }
    }
    return ret;
  }

  /// <summary>
  /// Each call creates its own collectible context, so each assembly loaded this way is isolated
  /// from the others and can be unloaded.
  /// </summary>
  public Assembly LoadAssembly(string assemblyPath)
  {
    var loadContext = new CustomAssemblyLoadContext();
    // The file is opened read-only and closed once LoadFromStream returns.
    using (var fs = new FileStream(assemblyPath, FileMode.Open, FileAccess.Read))
    {
      return loadContext.LoadFromStream(fs);
    }
  }

}

public class ContextMenuItemModel
{
  /// <summary>
  /// Gets or sets the sub menu items.
  /// </summary>
  public List<ContextMenuItemModel> Items { get; set; }
  /// <summary>
  /// Gets or sets the text content of ContextMenu item.
  /// </summary>
  public string Content { get; set; }
  /// <summary>
  /// Gets or sets the unique id of ContextMenu item.
  /// </summary>
  public string Id { get; set; }
  /// <summary>
  /// Gets or sets the CSS class name that represent icon for the ContextMenu item.
  /// </summary>
  public string IconCss { get; set; }
  /// <summary>
  /// Allow to show/hide separator line for the ContextMenu item.
  /// </summary>
  public bool Separator { get; set; }
}

public class CustomAssemblyLoadContext : AssemblyLoadContext
{
  /// <summary>
  /// Collectible, so the context and its assemblies can be unloaded once no references remain.
  /// </summary>
  public CustomAssemblyLoadContext() : base(isCollectible: true) { }

  protected override Assembly Load(AssemblyName assemblyName)
  {
    // Prevent automatic dependency resolution
    return null;
  }
}
