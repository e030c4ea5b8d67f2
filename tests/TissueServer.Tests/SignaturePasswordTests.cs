/*
 * Types signature passwords into the user settings page. It checks the messages shown while typing
 * and on save, and the hash stored for user id 2, which is compared with the SHA-512 hash
 * PasswordManagement computes.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Settings;

namespace TissueServer.Tests;

[Collection("db")]
public class SignaturePasswordTests
{
    private static byte[] Stored()
    {
        using var db = new CorneaBankDb1Context();
        // Null when the user has no settings row, which the NotEqual checks count as not saved.
        return db.UserSettings.SingleOrDefault(s => s.UserId == 2)?.SignaturePw;
    }

    private static byte[] Hash(string password) => new PasswordManagement(DatabaseFixture.Accessor()).ComputeSha512Hash(password);

    [Fact]
    public void PasswordIsCheckedWhileTypedAndOnlyAValidRepeatedOneIsSaved()
    {
        var ctx = new BunitContext();
        ctx.Services.AddLocalization();
        ctx.Services.AddSingleton(DatabaseFixture.Accessor());
        var page = ctx.Render<UserSettingsPage>();

        // A weak password is flagged as soon as it is typed and refused on save, so its hash is
        // never stored.
        page.Find("#SfTBPWUnhashed").Input("abc");
        Assert.Contains("Passwort zu schwach", page.Markup);
        Assert.NotNull(page.Find(".weak-password"));
        page.Find("#save").Click();
        Assert.Contains("erfüllt die Regeln nicht", page.Find(".UI_ErrorResponse").TextContent);
        Assert.NotEqual(Hash("abc"), Stored());

        // A valid password whose repeat differs is refused as well.
        page.Find("#SfTBPWUnhashed").Input("Geheim12!");
        Assert.Contains("Passwort erfüllt die Regeln", page.Markup);
        page.Find("#SfTBPW").Input("Geheim12?");
        page.Find("#save").Click();
        Assert.Contains("Wiederholung weicht", page.Find(".UI_ErrorResponse").TextContent);
        Assert.NotEqual(Hash("Geheim12!"), Stored());

        // Only once both fields match is the hash saved.
        page.Find("#SfTBPW").Input("Geheim12!");
        page.Find("#save").Click();
        Assert.Contains("gespeichert", page.Find(".UI_Response").TextContent);
        Assert.Equal(Hash("Geheim12!"), Stored());
    }
}
