using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Authentication
{
    /// <summary>
    /// Holds the signed-in user for the circuit: nobody until the login page sets the user.
    /// </summary>
    public class TissueAuthStateProvider : AuthenticationStateProvider
    {
        private ClaimsPrincipal _user = new(new ClaimsIdentity());

        public override Task<AuthenticationState> GetAuthenticationStateAsync()
            => Task.FromResult(new AuthenticationState(_user));

        public void SetAuthenticationState(ClaimsPrincipal user)
        {
            _user = user;
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }
    }
}
