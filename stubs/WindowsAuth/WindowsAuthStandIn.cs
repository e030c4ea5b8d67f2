// Stand-in for Windows sign-in here (no Windows domain): an authentication handler that presents
// every request as the Windows user named in appsettings.json (WindowsAuth:User, "DOMAIN\user"),
// as Windows authentication would, and nothing more.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace WindowsAuth
{
    public class WindowsAuthStandInOptions : AuthenticationSchemeOptions
    {
        public string User { get; set; }
    }

    public class WindowsAuthStandInHandler : AuthenticationHandler<WindowsAuthStandInOptions>
    {
        public const string SchemeName = "Windows";

        public WindowsAuthStandInHandler(IOptionsMonitor<WindowsAuthStandInOptions> options, ILoggerFactory logger, UrlEncoder encoder)
            : base(options, logger, encoder)
        {
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, Options.User) }, SchemeName);
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName)));
        }
    }

    public static class WindowsAuthStandInExtensions
    {
        public static AuthenticationBuilder AddWindowsStandIn(this AuthenticationBuilder builder, string user)
            => builder.AddScheme<WindowsAuthStandInOptions, WindowsAuthStandInHandler>(WindowsAuthStandInHandler.SchemeName, o => o.User = user);
    }
}
