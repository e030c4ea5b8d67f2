/*
 * Reads the cascaded authentication state whenever parameters are set and rebuilds an
 * ApplicationUserDto and the app-bar UserModel from the user's claims. OnScroll turns the button
 * colour to Primary once the content has scrolled more than 500 pixels.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using PelleNia.Tissue.TissueServer.TissueWebApp.Models;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Shared
{
    /// <summary>
    /// Layout of the signed-in application: theme, the user shown in the app bar, and the colour of
    /// the "Go to top" button.
    /// </summary>
    public class MainLayoutBase : LayoutComponentBase
    {
        [CascadingParameter] protected Task<AuthenticationState> AuthState { get; set; }

        protected MudTheme MyCustomTheme { get; } = new()
        {
            PaletteLight = new PaletteLight { Primary = Colors.Orange.Accent4, AppbarBackground = Colors.Orange.Accent4, Background = Colors.Gray.Lighten5 }
        };

        protected UserModel UserModel { get; set; }

        protected ApplicationUserDto ApplicationUserDto { get; set; }

        protected Color Color { get; set; } = Color.Default;

        protected override async Task OnParametersSetAsync()
        {
            var user = (await AuthState).User;
            var roles = user.FindAll(ApplicationClaimTypes.AssignedRoles).Select(c => c.Value).ToList();
            // The name comes from the last of the user's identities, while roles and permissions
            // are gathered from all of them; with no identity the name is null.
            var appIdentity = user.Identities.LastOrDefault();
            ApplicationUserDto = new ApplicationUserDto
            {
                Id = int.TryParse(user.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var id) ? id : 0,
                UserName = appIdentity?.Name,
                Roles = roles,
                Permissions = user.FindAll(ApplicationClaimTypes.Permission).Select(c => c.Value).ToList()
            };
            UserModel = new UserModel { DisplayName = appIdentity?.Name, Email = string.Empty, Role = string.Join(", ", roles) };
        }

        protected void OnScroll(ScrollEventArgs e)
        {
            // Top turns negative as the content scrolls: a Top of -600 gives 600 > 500 and so
            // Primary, while -500 gives 500, which is not above the limit, and so Default.
            Color = e.FirstChildBoundingClientRect.Top * -1 > 500 ? Color.Primary : Color.Default;
        }
    }
}
