/*
 * Code-behind for a login page layout that builds a MudBlazor theme in its constructor, with
 * orange accents, a light gray background and a black drawer, for the layout's markup to use.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using MudBlazor.Utilities;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Shared
{
    public partial class LoginLayout : LayoutComponentBase
    {
        protected MudTheme MyCustomTheme;

        [Inject] NavigationManager Navigation { get; set; }

        public LoginLayout()
        {
            // The theme is built once per component instance, before any injected services are
            // set.
            MyCustomTheme = new MudTheme()
            {
                PaletteLight = new PaletteLight()
                {
                    Primary = Colors.Orange.Accent4,
                    Background = Colors.Gray.Lighten5,
                    DrawerBackground = "#000000",
                    DrawerText = "#FFF",
                    AppbarBackground = Colors.Orange.Accent4,
                },
            };
        }
    }
}
