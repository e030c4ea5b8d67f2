/*
 * Builds bUnit contexts that carry the program's page services for a chosen Windows user. It also
 * pages a grid until a row with a given text shows.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using PelleNia.Tissue.TissueServer.TissueWebApp.Authentication;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;

namespace TissueServer.Tests;

public static class WebContext
{
    /// <summary>
    /// The services the program gives its pages, for a request of the given Windows user.
    /// </summary>
    public static BunitContext New(string windowsUser = DatabaseFixture.LogonName)
    {
        var ctx = new BunitContext();
        // Loose mode answers JavaScript calls that no test set up with default values instead of
        // failing.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddLocalization();
        ctx.Services.AddSingleton(DatabaseFixture.Accessor(windowsUser));
        ctx.Services.AddSingleton(new HttpClient());
        ctx.Services.AddScoped<TissueAuthStateProvider>();
        // Both service types resolve to one provider instance, so pages and tests read the same
        // authentication state.
        ctx.Services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<TissueAuthStateProvider>());
        // AddAuthorizationCore adds only services not yet registered. Any existing authorization
        // service is therefore removed first, so the real one with the permission policies is
        // used.
        ctx.Services.RemoveAll<IAuthorizationService>();
        ctx.Services.AddAuthorizationCore(options => options.AddPermissionPolicies());
        ctx.Services.AddCascadingAuthenticationState();
        ctx.Services.AddScoped<IIdentityService, IdentityService>();
        ctx.Services.AddScoped<ISessionService, SessionService>();
        return ctx;
    }

    /// <summary>The grid row holding the text, paging on until it shows.</summary>
    public static IElement Row<T>(IRenderedComponent<T> grid, string text) where T : IComponent
    {
        // Pages forward from the current page only and matches the text as a substring, returning
        // the first row that contains it.
        while (!grid.FindAll("tr.sf-row").Any(r => r.TextContent.Contains(text)))
            grid.Find(".sf-pager button[aria-label='Next page']").Click();
        return grid.FindAll("tr.sf-row").First(r => r.TextContent.Contains(text));
    }
}
