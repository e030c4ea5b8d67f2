/*
 * Signs in through the Login page as a given Windows user, then reads the resulting principal from
 * the program's authentication state provider. This is done once for the fixture's known logon
 * name and once for a name expected to match no user.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Permission;
using PelleNia.Tissue.TissueServer.TissueWebApp.Authentication;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Authentication;

namespace TissueServer.Tests;

[Collection("db")]
public class SignInTests
{
    /// <summary>
    /// The login page as the program serves it to a Windows user, then its Log In button.
    /// </summary>
    private static (TissueAuthStateProvider state, IRenderedComponent<Login> page) SignIn(string windowsUser)
    {
        // The page and the returned provider come from one context, so the provider is the very
        // instance the Log In click acted on.
        var ctx = WebContext.New(windowsUser);
        var page = ctx.Render<Login>();
        page.Find("button").Click();
        return (ctx.Services.GetRequiredService<TissueAuthStateProvider>(), page);
    }

    [Fact]
    public async Task KnownUserIsSignedInWithThePermissionsOfItsRoles()
    {
        var (state, page) = SignIn(DatabaseFixture.LogonName);

        var user = (await state.GetAuthenticationStateAsync()).User;
        Assert.True(user.Identity.IsAuthenticated);
        Assert.True(user.HasClaim(ApplicationClaimTypes.Permission, "Permissions.AuditLogs.View"));
        Assert.DoesNotContain("not authenticated", page.Markup);
    }

    [Fact]
    public async Task UnknownUserGetsTheErrorAndStaysSignedOut()
    {
        var (state, page) = SignIn("TEST\\nobody");

        Assert.False((await state.GetAuthenticationStateAsync()).User.Identity.IsAuthenticated);
        Assert.Contains("User is not authenticated", page.Markup);
    }
}
