/*
 * Holds the login page's state and its sign-in step. OnInitializedAsync creates the logger and
 * LoginManagement from the HTTP context accessor, and SingInUser relies on both. SingInUser takes
 * the user already authenticated on the HTTP context and looks up the matching app user. For a
 * known user it adds a claims identity built from that app user, stores it through the identity
 * service and hands the principal to the auth state provider. Otherwise it adds an error message
 * for the page and logs a warning.
 */
using PelleNia.Tissue.TissueServer.TissueWebApp.Authentication;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Logging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Authentication;

public class LoginBase : ComponentBase
{
    [Inject] protected IIdentityService IIdentityService { get; set; }

    [Inject] protected NavigationManager NavigationManager { get; set; }

    [Inject] protected IHttpContextAccessor HttpContextAccessor { get; set; }

    [Inject] protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }

    [Inject] protected ISessionService SessionService { get; set; }


    /// <summary>
    /// Set to true while SingInUser runs; Login reads it to disable the button and show the
    /// spinner.
    /// </summary>
    protected bool VisibleProperty { get; set; }

    [CascadingParameter] protected Task<AuthenticationState> AuthState { get; set; }

    protected AuthenticationState AuthenticationState { get; set; }

    /// <summary>
    /// Text for the error card; each failure appends to it rather than replacing it.
    /// </summary>
    protected string message = "";
    protected bool messageError = false;
    protected DefaultLogger DefaultLogger { get; set; }
    protected LoginManagement LoginManagement { get; set; }

    protected readonly string _activeApp = "_activeApp";

    protected override async Task OnInitializedAsync()
    {
        DefaultLogger = new DefaultLogger(HttpContextAccessor)
        {
            LogSourceName = "LogIn"
        };

        LoginManagement = new LoginManagement(HttpContextAccessor);

        await base.OnInitializedAsync();
        StateHasChanged();
    }

    public async Task SingInUser()
    {
        // Waits for the cascaded authentication state before anything else, so a missing cascade
        // fails before the spinner is turned on.
        AuthenticationState = await AuthState;
        var nameOutput = string.Empty;
        try
        {
            VisibleProperty = true;
            var user = this.HttpContextAccessor?.HttpContext?.User;
            if (user?.Identity?.IsAuthenticated ?? false)
            {
                // Kept only for log text; it uses the same after-the-last-backslash rule as the
                // welcome card.
                nameOutput = user.Identity.Name.Split('\\')[^1];

                var appUser = await LoginManagement.GetAppUserAsync(user.Identity.Name);
                // A null result or an Id of zero or below counts as an unknown user and goes to
                // the warning branch.
                if (appUser is not null && appUser.Id > 0)
                {
                    ClaimsIdentity result = IIdentityService.SetClaimsIdentity(appUser);

                    // Adds the app identity next to the existing one on the same principal, so the
                    // user then carries both sets of claims.
                    user.AddIdentity(result);
                    await IIdentityService.SetClaimsIdentityFile(result);

                    ((TissueAuthStateProvider)AuthenticationStateProvider).SetAuthenticationState(user);
                    VisibleProperty = false;
                    DefaultLogger.LogEvent(1, LogEventSeverity.SecurityInfo, "User " + appUser.UserName + " authenticated");
                }
                else
                {
                    this.messageError = true;
                    message += "User is not authenticated";
                    DefaultLogger.LogEvent(1, LogEventSeverity.SecurityWarning, "User " + nameOutput + " does not exist or is not authenticated");
                }
            }
            else
            {
                this.messageError = true;
                message += "User does not exist or is not authenticated";
                DefaultLogger.LogEvent(1, LogEventSeverity.SecurityWarning, "User " + nameOutput + " does not exist or is not authenticated");

            }
            // Re-renders so the page shows either the error card or the restored button.
            StateHasChanged();
        }
        catch (Exception ex)
        {
            // Turns the busy flag off so the button is enabled again, and adds the exception text
            // to the message for the error card.
            VisibleProperty = false;
            this.messageError = true;
            message += ex.Message;
            DefaultLogger.LogException(1, "User " + nameOutput + " does not exist or is not authenticated", ex);
        }
    }
}
