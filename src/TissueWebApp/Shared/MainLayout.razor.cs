/*
 * Layout code-behind adding an injected navigation manager to MainLayoutBase.
 */
using Microsoft.AspNetCore.Components;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Shared
{
    public partial class MainLayout : MainLayoutBase
    {
        [Inject] NavigationManager Navigation { get; set; }
    }
}
