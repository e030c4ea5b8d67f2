/*
 * Component base class with no members beyond those of ComponentBase.
 */
using Microsoft.AspNetCore.Components;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    public class IndexBase : ComponentBase
    {
    }
}
