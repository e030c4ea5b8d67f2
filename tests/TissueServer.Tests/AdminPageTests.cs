/*
 * Exercises the admin grid pages with bUnit on the shared test database: system settings, account
 * types, permissions, the audit log with its date range and detail view, event references, and a
 * page guarded by a permission policy. Edit fills the open edit dialog's inputs in order and
 * presses save. Click selects the first row containing a text and presses the toolbar button whose
 * id is "Grid_" plus the tool name. Most assertions query the database after the UI action, so
 * they check what was actually stored and not only what was rendered.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Authentication;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.AuditLogs;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserAccounts;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserRoleAndPermission;

namespace TissueServer.Tests;

[Collection("db")]
public class AdminPageTests
{
    /// <summary>
    /// Values go to the dialog inputs by position, so their order must match the dialog's field
    /// order; inputs past the given values are left as they are.
    /// </summary>
    private static void Edit<T>(IRenderedComponent<T> page, params string[] values) where T : IComponent
    {
        for (var i = 0; i < values.Length; i++)
            page.FindAll(".sf-edit-field input")[i].Change(values[i]);
        page.Find(".sf-edit-save").Click();
    }

    private static void Click<T>(IRenderedComponent<T> page, string rowText, string tool) where T : IComponent
    {
        // If no row contains the text, First throws InvalidOperationException, which fails the
        // test at the click rather than at the later assertion.
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains(rowText)).Click();
        page.Find("#Grid_" + tool).Click();
    }

    [Fact]
    public void SystemSettingIsEditedInTheDialogAndSaved()
    {
        var page = WebContext.New().Render<SettingsSystemPage>();
        // The settings grid must offer no add button, so system settings can only be edited.
        Assert.Empty(page.FindAll("#Grid_add"));

        Click(page, "SECUniqueDonationNumberInternalStartingDigits", "edit");
        Edit(page, "47");

        using var db = new CorneaBankDb1Context();
        Assert.Equal("47", db.SettingsSystems.Single(s => s.ConfigKey == "SECUniqueDonationNumberInternalStartingDigits").ConfigValue);
    }

    [Fact]
    public void AccountTypeIsAddedRenamedAndDeletedAfterConfirmation()
    {
        var page = WebContext.New().Render<UserAccountTypesPage>();
        page.Find("#Grid_add").Click();
        Edit(page, "Surgeon");
        // The new row is found by its name again before renaming, which also checks that the added
        // type shows up in the grid.
        Click(page, "Surgeon", "edit");
        Edit(page, "Eye surgeon");
        using var db = new CorneaBankDb1Context();
        var added = db.UserAccountTypes.Single(t => t.AccountTypeName == "Eye surgeon");
        Assert.True(added.Id > 1);

        Click(page, "Eye surgeon", "delete");
        // The same context is queried before and after the confirmation; each Any runs a new
        // query, so it sees the delete only once OK has been pressed.
        Assert.True(db.UserAccountTypes.Any(t => t.Id == added.Id));
        page.FindAll(".sf-grid-confirm button").First(b => b.TextContent == "OK").Click();
        Assert.False(db.UserAccountTypes.Any(t => t.Id == added.Id));
    }

    [Fact]
    public void PermissionIsAddedEditedAndDeleted()
    {
        var page = WebContext.New().Render<UserPermissionPage>();
        page.Find("#Grid_add").Click();
        Edit(page, "Export", "May export");
        Click(page, "Export", "edit");
        Edit(page, "Export", "May export data");
        using var db = new CorneaBankDb1Context();
        Assert.Equal("May export data", db.UserPermissions.Single(p => p.UserPermissionName == "Export").UserPermissionDescription);

        // Unlike account types, the permission row must already be gone right after the delete
        // button, with no confirmation step.
        Click(page, "Export", "delete");
        Assert.False(db.UserPermissions.Any(p => p.UserPermissionName == "Export"));
    }

    [Fact]
    public void AuditLogListsNewestFirstNarrowsToARangeShowsTheClickedEntryAndListsAllWhenCleared()
    {
        using (var db = new CorneaBankDb1Context())
        {
            // On an empty table DefaultIfEmpty gives 0, so the first id used is 1; otherwise the
            // new ids follow the current maximum, for example 41 and 42 after 40.
            var next = db.AuditLogs.Select(a => a.Id).DefaultIfEmpty().Max() + 1;
            var module = db.ProgramModules.First().Id;
            // The entries lie on 10 January and 10 March 2001; only the earlier one carries a
            // DataChangeRecord, which the detail view must show.
            db.AuditLogs.AddRange(
                new AuditLog { Id = next, EventId = 1, EventData = "early entry", DataChangeRecord = "{\"early\":1}", Timestamp = new DateTime(2001, 1, 10), LoggedOnUserId = 2, ModuleId = module },
                new AuditLog { Id = next + 1, EventId = 1, EventData = "late entry", Timestamp = new DateTime(2001, 3, 10), LoggedOnUserId = 2, ModuleId = module });
            db.SaveChanges();
        }
        var page = WebContext.New().Render<AuditLogPage>();
        // Newest first means the later entry appears earlier in the markup.
        Assert.True(page.Markup.IndexOf("late entry") < page.Markup.IndexOf("early entry"));

        // The range from 1 to 31 January 2001 holds the January entry and not the March one.
        page.Find(".sf-range-start").Change("2001-01-01");
        page.Find(".sf-range-end").Change("2001-01-31");
        Assert.Contains("early entry", page.Markup);
        Assert.DoesNotContain("late entry", page.Markup);

        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("early entry")).Click();
        // Clicking a row must show that entry's DataChangeRecord inside the page's pre element.
        Assert.Contains("{\"early\":1}", page.Find("pre").TextContent);

        // Clearing the end, then the start date lists all entries again.
        page.Find(".sf-range-end").Change("");
        page.Find(".sf-range-start").Change("");
        Assert.Contains("late entry", page.Markup);
        Assert.Contains("early entry", page.Markup);
    }

    [Fact]
    public void EventReferencesListTheTable()
    {
        using (var db = new CorneaBankDb1Context())
        {
            // The entry gets a fixed Id of 9001, with event id 5 as its AuditLogEventId.
            db.AuditLogEventReferences.Add(new AuditLogEventReference { Id = 9001, AuditLogEventId = 5, EventTitle = "Record opened" });
            db.SaveChanges();
        }
        Assert.Contains("Record opened", WebContext.New().Render<AuditLogEventReferencePage>().Markup);
    }

    [Theory]
    [InlineData("Permissions.AuditLogs.View", "page")]
    [InlineData("Permissions.Records.View", "refused")]
    public void PolicyPageNeedsItsPermission(string permission, string shown)
    {
        var ctx = WebContext.New();
        var user = new System.Security.Claims.ClaimsPrincipal(new System.Security.Claims.ClaimsIdentity(
            new[] { new System.Security.Claims.Claim("Permission", permission) }, "TissueServer"));
        // The test's TissueAuthStateProvider is set to this principal, so AuthorizeRouteView
        // checks the page's requirement against the claim above.
        ctx.Services.GetRequiredService<TissueAuthStateProvider>().SetAuthenticationState(user);

        var view = ctx.Render<AuthorizeRouteView>(p => p
            .Add(v => v.RouteData, new RouteData(typeof(AuditLogPage), new Dictionary<string, object>()))
            .Add(v => v.NotAuthorized, _ => b => b.AddContent(0, "refused")));

        // The page case passes when "refused" is absent from the markup, and the refused case only
        // when it is present.
        Assert.Equal(shown == "refused", view.Markup.Contains("refused"));
    }
}
