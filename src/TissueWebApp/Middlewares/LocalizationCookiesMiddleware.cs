/*
 * Writes the culture resolved for the current request back into the response as the cookie that
 * the registered cookie culture provider reads, then hands the request on.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Builder;
using System;
using System.Linq;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Middlewares
{
  public class LocalizationCookiesMiddleware : IMiddleware
  {
    public CookieRequestCultureProvider Provider { get; }

    public LocalizationCookiesMiddleware(IOptions<RequestLocalizationOptions> requestLocalizationOptions)
    {
      // Takes the first cookie provider in the options; with none, this stays null and requests
      // just pass through.
      Provider = requestLocalizationOptions.Value.RequestCultureProviders
                              .Where(x => x is CookieRequestCultureProvider).Cast<CookieRequestCultureProvider>().FirstOrDefault();
    }

    public async Task InvokeAsync(HttpContext context, RequestDelegate next)
    {
      if (Provider != null)
      {
        IRequestCultureFeature requestCultureFeature = context.Features.Get<IRequestCultureFeature>();

        // Appended on every request that has a culture feature, so the three-month expiry restarts
        // with each visit.
        if (requestCultureFeature != null)
          context.Response.Cookies.Append(Provider.CookieName,
                                          CookieRequestCultureProvider.MakeCookieValue(requestCultureFeature.RequestCulture),
                                          new CookieOptions { Expires = new DateTimeOffset(DateTime.Now.AddMonths(3)) });
      }

      await next(context);
    }
  }
}
