/*
 * Builds the login page by hand through RenderTreeBuilder: a page title, a welcome card with the
 * current user's account name, an optional error card and one sign-in button. The button's click
 * runs SingInUser from LoginBase. The shared VisibleProperty flag both disables the button and
 * swaps its label for a spinner with loading text. The messageError and message fields, which
 * SingInUser sets, decide whether the error card appears and what it shows.
 */
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using PelleNia.Tissue.TissueServer.TissueWebApp.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Cards;
using Syncfusion.Blazor.Spinner;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Authentication;

/// <summary>
/// Served at this fixed route inside LoginLayout; all the sign-in logic and injected services come
/// from LoginBase.
/// </summary>
[Route("/pages/authentication/login")]
[Layout(typeof(LoginLayout))]
public class Login : LoginBase
{
    /// <summary>
    /// Supplies every visible text on the page from StringResources by key, so the wording changes
    /// there and not here.
    /// </summary>
    [Inject]
    IStringLocalizer<StringResources> StrRec { get; set; }
    [Inject]
    private NavigationManager Navigation { get; set; }

    /// <summary>
    /// Sequence numbers 0 to 37 are fixed per call site so Blazor can diff renders; a new element
    /// needs its own unused number, not a renumbering of the others.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, "Zalreto Spectrum");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n\r\n\r\n");

        builder.OpenComponent<SfCard>(4);
        builder.AddComponentParameter(5, "CssClass", "mt-8");
        builder.AddComponentParameter(6, "Style", "max-width: 500px; border-left: 4px solid #4CAF50; background-color: #f1f8e9; padding: 16px; border-radius: 4px;");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenElement(8, "div");
            card.AddContent(9, (string)StrRec["LoginPageWelcome"]);
            card.AddMarkupContent(10, " \r\n        ");
            card.OpenElement(11, "strong");
            // Shows only the part of the name after the last backslash, so "DOMAIN\jdoe" renders
            // as "jdoe" and a name with no backslash renders whole; if there is no HTTP context,
            // user or name, the null value renders as nothing.
            card.AddContent(12, HttpContextAccessor.HttpContext?.User?.Identity?.Name?.Split('\\')[^1]);
            card.CloseElement();
            card.AddMarkupContent(13, "\r\n        ");
            card.AddContent(14, (string)StrRec["LoginPagePleaselogIn"]);
            card.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\r\n\r\n<br>");

        // The error card is rendered only after SingInUser has failed, and it shows the text built
        // up in message.
        if (messageError)
        {
            builder.OpenComponent<SfCard>(16);
            builder.AddComponentParameter(17, "CssClass", "e-card-error");
            builder.AddComponentParameter(18, "Style", "max-width: 500px; border-left: 4px solid #f44336; background-color: #ffebee; padding: 16px; border-radius: 4px; color: #d32f2f;");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(errorCard =>
            {
                errorCard.AddContent(20, message);
            }));
            builder.CloseComponent();
        }
        builder.AddMarkupContent(21, "<br>\r\n\r\n\r\n");

        builder.OpenComponent<SfButton>(22);
        builder.AddComponentParameter(23, "CssClass", "e-primary");
        builder.AddComponentParameter(24, "Size", "SmallButtonSize.Large");
        builder.AddComponentParameter(25, "Style", "width: 100%; background-color:#FF6A00 !important; color:white !important");
        builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SingInUser));
        // The button is disabled while VisibleProperty is true, which stops a second click from
        // starting another sign-in while one is running.
        builder.AddComponentParameter(27, "Disabled", VisibleProperty);
        builder.AddComponentParameter(28, "DisabledChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibleProperty = value; }));
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(button =>
        {
            // While signing in, the label is replaced by a spinner and the loading text; otherwise
            // it shows the login text.
            if (VisibleProperty)
            {
                button.OpenComponent<SfSpinner>(30);
                button.AddComponentParameter(31, "Visible", VisibleProperty);
                button.AddComponentParameter(32, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { VisibleProperty = value; }));
                button.CloseComponent();
                button.AddMarkupContent(33, "\r\n        ");
                button.OpenElement(34, "span");
                button.AddAttribute(35, "class", "e-spin-hidetxt ms-2");
                button.AddContent(36, (string)StrRec["LoginPageLoad"]);
                button.CloseElement();
            }
            else
            {
                button.AddContent(37, (string)StrRec["LoginPageLogIn"]);
            }
        }));
        builder.CloseComponent();
    }
}
