/*
 * Drives the role page through bUnit and checks its ticks and saves against the role and claim
 * rows read straight from the database. Each test renders its own page. Choose, Box and Click find
 * controls by their visible text. With no resource files, that text is the localizer key itself.
 * StoredClaims turns a role's rows into "Group:ClaimValue" strings that are compared with what the
 * page shows.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission;

namespace TissueServer.Tests;

/// <summary>
/// Tests in the same xUnit collection run one after another, so these never use the database at the
/// same time as the other "db" tests.
/// </summary>
[Collection("db")]
public class RoleTests
{
    private static IRenderedComponent<RolePage> Render()
    {
        // Registers only localization and the fixture's data accessor, fewer services than
        // WebContext.New gives, and this is enough for the role page to render.
        var ctx = new BunitContext();
        ctx.Services.AddLocalization();
        ctx.Services.AddSingleton(DatabaseFixture.Accessor());
        return ctx.Render<RolePage>();
    }

    /// <summary>
    /// Sets the list's value to that of the first option whose text is exactly the role name, as a
    /// user's pick would; First throws if no option matches.
    /// </summary>
    private static void Choose(IRenderedComponent<RolePage> page, string roleName) =>
        page.Find("#RoleList").Change(page.FindAll("#RoleList option").First(o => o.TextContent == roleName).GetAttribute("value"));

    /// <summary>The checkbox of a permission: its card (group) and its label (last part).</summary>
    private static IElement Box(IRenderedComponent<RolePage> page, string group, string label) =>
        page.FindAll(".sf-card").First(c => c.QuerySelector(".sf-card-header").TextContent == group)
            .QuerySelectorAll("label").First(l => l.TextContent == label).QuerySelector("input");

    /// <summary>
    /// Button texts are compared whole, so "RolePageAdd" matches only a button showing exactly that
    /// key.
    /// </summary>
    private static void Click(IRenderedComponent<RolePage> page, string text) => page.FindAll("button").First(b => b.TextContent == text).Click();

    private static List<string> StoredClaims(string roleName)
    {
        // A fresh context on each call sees what the page saved rather than a tracked copy. A
        // claim row of group Supplies and value Permissions.Supplies.View yields
        // "Supplies:Permissions.Supplies.View".
        using var db = new CorneaBankDb1Context();
        return db.UserRoleClaims.Where(c => c.UserRole.RoleName == roleName).Select(c => c.Group + ":" + c.ClaimValue).ToList();
    }

    [Fact]
    public void ChosenRoleShowsItsStoredPermissionsAndCancelDropsTicks()
    {
        var page = Render();
        // With no role chosen, the page shows the no-selection text, rendered as its key.
        Assert.Contains("RolePageNoSelection", page.Markup);

        Choose(page, "Administrator");
        Assert.True(Box(page, "AuditLogs", "View").HasAttribute("checked"));
        // Every stored claim of Administrator must show as one ticked box, no more and no fewer.
        Assert.Equal(StoredClaims("Administrator").Count, page.FindAll(".sf-card input[checked]").Count);

        // A tick followed by Cancel must leave neither the box ticked nor a claim row behind.
        Box(page, "Supplies", "View").Change(true);
        Click(page, "RolePageCancel");
        Assert.False(Box(page, "Supplies", "View").HasAttribute("checked"));
        Assert.DoesNotContain("Supplies:Permissions.Supplies.View", StoredClaims("Administrator"));
    }

    [Fact]
    public void AddedRoleIsStoredThenRenamedAndSetInactive()
    {
        var page = Render();
        Click(page, "RolePageAdd");
        page.Find("#TBRolename").Input("Pruefer");
        Box(page, "Comments", "View").Change(true);
        page.Find("#save").Click();
        // Only the one ticked permission is saved for the new role.
        Assert.Equal(new[] { "Comments:Permissions.Comments.View" }, StoredClaims("Pruefer"));
        // The log entry of the save holds both changes, the role and its claim.
        var logged = new CorneaBankDb1Context().LogEvents.Single(e => e.Message == "Role Pruefer saved").Properties;
        Assert.Contains("\"Pruefer\"", logged);
        Assert.Contains("Permissions.Comments.View", logged);

        // The saved role now appears in the list, so it can be chosen for editing.
        Choose(page, "Pruefer");
        Click(page, "RolePageEdit");
        page.Find("#TBRolename").Input("Pruefer 2");
        page.Find("#cbActive").Change(false);
        Box(page, "Comments", "View").Change(false);
        Box(page, "Records", "View").Change(true);
        // Renaming, deactivating and swapping one permission for another all go into a single
        // save.
        page.Find("#save").Click();

        using var db = new CorneaBankDb1Context();
        Assert.False(db.UserRoles.Single(r => r.RoleName == "Pruefer 2").IsActive);
        Assert.Equal(new[] { "Records:Permissions.Records.View" }, StoredClaims("Pruefer 2"));
        Assert.Contains("Pruefer 2", page.Find("#RoleList").TextContent);

        // Editing another role straight after must start from that role's own values. The name box
        // must hold Administrator, saving must not create or rename a second Pruefer 2, and the
        // stored claims must stay as they were.
        var adminClaims = StoredClaims("Administrator");
        Choose(page, "Administrator");
        Click(page, "RolePageEdit");
        Assert.Equal("Administrator", page.Find("#TBRolename").GetAttribute("value"));
        page.Find("#save").Click();
        Assert.Equal(1, db.UserRoles.Count(r => r.RoleName == "Pruefer 2"));
        Assert.Equal(adminClaims, StoredClaims("Administrator"));
        // Add after an edit must clear the name box.
        Click(page, "RolePageAdd");
        Assert.Equal("", page.Find("#TBRolename").GetAttribute("value"));
    }

    [Fact]
    public async Task TickedPermissionIsStoredAndGivenAtTheNextSignIn()
    {
        var page = Render();
        Choose(page, "Administrator");
        // Ticking and saving must add the claim to the database and keep the box ticked on the
        // rerendered page.
        Box(page, "Dashboards", "View").Change(true);
        page.Find("#save").Click();

        Assert.Contains("Dashboards:Permissions.Dashboards.View", StoredClaims("Administrator"));
        Assert.True(Box(page, "Dashboards", "View").HasAttribute("checked"));
        // LoginManagement reads the user afresh for the fixture's logon name, so the newly stored
        // claim must show among that user's permissions.
        var user = await new LoginManagement(DatabaseFixture.Accessor()).GetAppUserAsync(DatabaseFixture.LogonName);
        Assert.Contains("Permissions.Dashboards.View", user.Permissions);
    }
}
