/*
 * Entry for a registered application, with its GUID, display name, a connection string for that
 * application and an optional icon.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;

public partial class AppRegistry
{
    public int AppId { get; set; }

    public Guid AppGuid { get; set; }

    public string AppDisplayName { get; set; } 

    public string AppConnectionString { get; set; } 

    public string? AppIcon { get; set; }

}
