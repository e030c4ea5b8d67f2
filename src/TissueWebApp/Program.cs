/*
 * Configures and starts the web app. It sets up Blazor server components with de-DE as the only
 * culture, MudBlazor, the WindowsAuthStandInHandler scheme with permission policies, the app's own
 * authentication state provider and services, and a hosted export job. Before serving, it ensures
 * the database exists, passing the configured user and the permission catalogue. The middleware
 * then runs in a set order, and ExportJobService serves file downloads to authorized users.
 */
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor.Services;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.DBConfiguration;
using PelleNia.Tissue.TissueServer.TissueWebApp;
using PelleNia.Tissue.TissueServer.TissueWebApp.Authentication;
using PelleNia.Tissue.TissueServer.TissueWebApp.Middlewares;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using TissueServer.DataBase;
using WindowsAuth;

var builder = WebApplication.CreateBuilder(args);
// Serves the packages' static assets (MudBlazor, the Blazor script) from the build output in every environment.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddLocalization();
builder.Services.Configure<RequestLocalizationOptions>(options =>
    options.SetDefaultCulture("de-DE").AddSupportedCultures("de-DE").AddSupportedUICultures("de-DE"));
builder.Services.AddTransient<LocalizationCookiesMiddleware>();
builder.Services.AddHttpContextAccessor();
builder.Services.AddHttpClient();
builder.Services.AddMudServices();

builder.Services.AddAuthentication(WindowsAuthStandInHandler.SchemeName)
    .AddWindowsStandIn(builder.Configuration["WindowsAuth:User"]);
builder.Services.AddAuthorization(options => options.AddPermissionPolicies());
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddScoped<TissueAuthStateProvider>();
// Resolves the abstract provider to the same scoped instance, so code asking for either type
// shares one object per circuit.
builder.Services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<TissueAuthStateProvider>());
builder.Services.AddScoped<IIdentityService, IdentityService>();
builder.Services.AddScoped<ISessionService, SessionService>();
builder.Services.AddHostedService<ExportJobService>();

var app = builder.Build();

DatabaseSetup.EnsureCreated(app.Configuration["WindowsAuth:User"], RoleManagement.GetPermissionCatalogue());

app.MapStaticAssets();
// Localization runs before the cookie middleware. Authentication runs before authorization, which
// needs the user that authentication sets.
app.UseRequestLocalization();
app.UseMiddleware<LocalizationCookiesMiddleware>();
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();

app.MapGet("api/system/downloadfile/{filename}", ExportJobService.DownloadFile).RequireAuthorization();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
