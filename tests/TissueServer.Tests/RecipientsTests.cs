/*
 * Drives the recipients page RecordsPageEm through bUnit against the shared test database. Seed
 * adds a recipient type and a surgery type with three recipients, and two surgeries linked to Anna
 * through AssociatedRecordGuid. Open sets the signed-in permissions and the query string before
 * rendering. The tests cover restoring and storing the filter and search settings kept in the user
 * profile, narrowing the list by a surgery, and the comment lifecycle with its audit events. Tests
 * that change the profile set it back to null so that later tests do not restore their settings.
 */
using System.Security.Claims;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Authentication;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class RecipientsTests
{
    /// <summary>A recipient type with three recipients; the first has two surgeries of a surgery type.</summary>
    private static (Guid Type, Guid Surgery) Seed()
    {
        using var db = new CorneaBankDb1Context();
        // Record type ids are assigned by hand as the current maximum plus one, and the surgery
        // type takes the next id, so repeated seeds in the shared database do not collide.
        int id = db.RecordTypes.Max(t => t.RecordTypeId) + 1;
        var guid = Guid.NewGuid();
        // Builds a one-column list layout whose header h shows the record field f.
        string layout(string h, string f) => $"<CustomColumns><Column><HeaderText>{h}</HeaderText><ValueColumn>{f}</ValueColumn></Column></CustomColumns>";
        db.RecordTypes.Add(new RecordType { RecordTypeId = id, RecordTypeGuid = guid, RecordTypeVariationGuid = Guid.NewGuid(), RecordTypeLongName = "Empf", IsActive = true, CustomGridLayout = layout("Name", "RecordLabelText1") });
        db.RecordTypes.Add(new RecordType { RecordTypeId = id + 1, RecordTypeGuid = Guid.NewGuid(), RecordTypeVariationGuid = Guid.NewGuid(), RecordTypeLongName = "OP", IsActive = true, CustomGridLayout = layout("OP-Nr", "RecordLabel") });
        db.SaveChanges();
        // Preview template for the recipient type; the surgery-id test expects it to render Anna's
        // RecordLabelText1 inside .patientPreview.
        db.RecordHtmlTemplates.Add(new RecordHtmlTemplate { RecordTypeId = id, TemplateType = 98, Template = "<p class='pv'>{{RecordLabelText1}}</p>" });
        // Makes a record of the given type whose label also serves as TypeRecordId; assoc links a
        // surgery to its recipient's RecordUniqueIdentifier.
        Record rec(int type, string label, string name, Guid? assoc = null) => new Record { RecordUniqueIdentifier = Guid.NewGuid(), DateCreated = DateTime.Now, DateLastModified = DateTime.Now, RecordType = type,
            CreatedBy = 1, LastModifiedBy = 1, RecordLabel = label, RecordStatus = 1, RecordLabelText1 = name, AssociatedRecordGuid = assoc, TypeRecordId = label };
        var anna = rec(id, "E1", "Anna");
        var surgery = rec(id + 1, "OP-1", "links", anna.RecordUniqueIdentifier);
        db.Records.AddRange(anna, rec(id, "E2", "Bert"), rec(id, "E3", "Carl"));
        // The recipients are stored before the surgeries that point at Anna's identifier.
        db.SaveChanges();
        db.Records.AddRange(surgery, rec(id + 1, "OP-2", "rechts", anna.RecordUniqueIdentifier));
        db.SaveChanges();
        // Returns the recipient type's Guid, which the page takes as id, and the first surgery's
        // identifier, which it takes as surgeryid.
        return (guid, surgery.RecordUniqueIdentifier);
    }

    private static IRenderedComponent<RecordsPageEm> Open(string query, params string[] permissions)
    {
        var ctx = WebContext.New();
        // Each permission becomes a "Permission" claim, for example "Edit" becomes
        // Permissions.Comments.Edit; with no arguments the user has no comment permissions.
        ctx.Services.GetRequiredService<TissueAuthStateProvider>().SetAuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(
            permissions.Select(p => new Claim("Permission", "Permissions.Comments." + p)), "TissueServer")));
        // Navigating before Render means the page is created with this query in its URI.
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/recordsem?" + query);
        return ctx.Render<RecordsPageEm>();
    }

    /// <summary>
    /// Row texts are trimmed so that the assertions can compare them with plain names such as
    /// "Bert".
    /// </summary>
    private static string[] Rows(IRenderedComponent<RecordsPageEm> page) => page.FindAll("#sfgridRecords tr.sf-row").Select(r => r.TextContent.Trim()).ToArray();

    private static void SetProfile(Action<UserProfile> change)
    {
        using var db = new CorneaBankDb1Context();
        // The fixture's logon name has exactly one profile, and these tests read and change only
        // that profile.
        change(db.UserProfiles.Single(p => p.UserAccount.LogonName == DatabaseFixture.LogonName));
        db.SaveChanges();
    }

    [Fact]
    public async Task StoredFilterAndSearchAreRestoredAndNewOnesStored()
    {
        var (type, _) = Seed();
        // Worked example: the stored filter "contains r" keeps Bert and Carl, the stored search
        // "E2" keeps label E2, and together they leave only Bert, which shows that both settings
        // were restored.
        SetProfile(p => { p.FilterSettings = "[{\"RecordsEm\":[{\"Field\":\"RecordLabelText1\",\"Operator\":\"contains\",\"Value\":\"r\"}]}]"; p.SearchSettings = "[{\"RecordsEm\":{\"SearchText\":\"E2\"}}]"; });
        var page = Open("id=" + type);
        page.WaitForAssertion(() => Assert.Equal(new[] { "Bert" }, Rows(page)), TimeSpan.FromSeconds(5));
        Assert.Equal("E2", page.Instance.RecordSearchTerm);

        await page.InvokeAsync(() => page.Find("#RecordsEmSearchBox").Input("E3"));
        // Both Input and Change are raised on the search box; after that the list shows only Carl
        // (E3), and the new search text must appear in the profile's SearchSettings.
        await page.InvokeAsync(() => page.Find("#RecordsEmSearchBox").Change("E3"));
        page.WaitForAssertion(() => Assert.Equal(new[] { "Carl" }, Rows(page)));
        using var db = new CorneaBankDb1Context();
        Assert.Contains("E3", db.UserProfiles.Single(p => p.UserAccount.LogonName == DatabaseFixture.LogonName).SearchSettings);
        // Clears both settings so that later tests in the shared database open the page without
        // restored filters.
        SetProfile(p => { p.FilterSettings = null; p.SearchSettings = null; });
    }

    [Fact]
    public async Task AFilterRemovedInTheGridIsNotRestoredOnTheNextVisit()
    {
        var (type, _) = Seed();
        // The filter "contains e" matches only Bert, while the search "E" matches every label E1
        // to E3, so only the filter narrows the list.
        SetProfile(p => { p.FilterSettings = "[{\"RecordsEm\":[{\"Field\":\"RecordLabelText1\",\"Operator\":\"contains\",\"Value\":\"e\"}]}]"; p.SearchSettings = "[{\"RecordsEm\":{\"SearchText\":\"E\"}}]"; });
        var page = Open("id=" + type);
        page.WaitForAssertion(() => Assert.Equal(new[] { "Bert" }, Rows(page)), TimeSpan.FromSeconds(5));

        // Clearing the grid's filter input removes the filter, which brings back all three rows.
        await page.InvokeAsync(() => page.Find("#sfgridRecords .sf-filter-input").Change(""));
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        page = Open("id=" + type);
        // On the next visit the stored search "E" is restored but the removed filter is not, so
        // all three rows show.
        page.WaitForAssertion(() => Assert.Equal(("E", 3), (page.Instance.RecordSearchTerm, Rows(page).Length)), TimeSpan.FromSeconds(5));
        SetProfile(p => { p.FilterSettings = null; p.SearchSettings = null; });
    }

    [Fact]
    public void SurgeryIdNarrowsTheListToItsRecipientAndShowsThePreviews()
    {
        var (type, surgery) = Seed();
        // With surgeryid the list shrinks to the surgery's recipient, Anna, and the surgeries grid
        // shows both of her operations, OP-1 and OP-2.
        var page = Open("id=" + type + "&surgeryid=" + surgery);
        page.WaitForAssertion(() => Assert.Equal(new[] { "Anna" }, Rows(page)), TimeSpan.FromSeconds(5));
        Assert.Equal("Anna", page.Find(".patientPreview .pv").TextContent);
        Assert.Equal(2, page.FindAll("#sfgridSurgeries tr.sf-row").Count);
    }

    [Fact]
    public async Task CommentIsAutosavedSavedDeletedAndRestored()
    {
        var (type, _) = Seed();
        var page = Open("id=" + type, "View", "Edit", "Delete", "Restore");
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length), TimeSpan.FromSeconds(5));
        page.FindAll("#sfgridRecords tr.sf-row").First(r => r.TextContent.Contains("Anna")).Click();

        page.Find(".comment-editor textarea").Input("Visus stabil");
        // Calls the key observer directly with a single key; the assertion after it expects that
        // no comment entry has been listed yet.
        await page.InvokeAsync(() => page.Instance.includeCommentEditorKeyInputObserver(new Microsoft.AspNetCore.Components.Web.KeyboardEventArgs { Key = "l" }));
        Assert.Empty(page.FindAll(".comment-entry"));
        page.Find("#CommentSave").Click();
        page.WaitForAssertion(() => Assert.Equal("Visus stabil", page.Find(".comment-entry .comment-text").TextContent));

        // The delete button carries the comment's Guid in data-id, and that Guid is then passed to
        // the delete and restore triggers.
        var id = Guid.Parse(page.Find(".comment-delete").GetAttribute("data-id"));
        await page.InvokeAsync(() => page.Instance.triggerCommentDeletion(id));
        await page.InvokeAsync(() => page.FindAll(".sf-dialog button").First(b => b.TextContent == "OK").Click());
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".comment-entry")));

        // Shows deleted comments too, so the deleted entry can be found and restored.
        page.Find("#CommentsIncludeDeleted").Click();
        await page.InvokeAsync(() => page.Instance.triggerCommentRestore(id));
        await page.InvokeAsync(() => page.FindAll(".sf-dialog button").First(b => b.TextContent == "OK").Click());
        // After the restore, exactly one entry offers a delete button again.
        page.WaitForAssertion(() => Assert.Single(page.FindAll(".comment-entry .comment-delete")));

        using var audit = new CorneaDb01AuditContext();
        // The audit database must hold at least one log entry for each of the four event IDs after
        // the save, delete and restore steps.
        Assert.All(new[] { 901, 902, 903, 904 }, e => Assert.Contains(audit.AuditLogs.ToList(), l => l.EventId == e));
    }
}
