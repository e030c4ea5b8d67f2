/*
 * Checks XML export and import of table rows, both directly through ImpExManagement and through
 * the rendered ImpExComponent. Every check reads the table back with a fresh export and compares
 * it as a string, so row order and formatting count as well as content. The page tests stand in
 * for the browser's file download and file reading by recording and answering the JS interop
 * calls.
 */
using Bunit;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.ImpEx;

namespace TissueServer.Tests;

/// <summary>
/// The database state is shared and persists between tests, so the tests pick rows by their own
/// names instead of expecting a known table.
/// </summary>
[Collection("db")]
public class ImpExTests
{
    /// <summary>
    /// Serialises every row that EntityManagement returns for T into one XML string.
    /// </summary>
    private static string ExportAll<T>() where T : class =>
        ImpExManagement.Export(new EntityManagement<T>(DatabaseFixture.Accessor()).RetrieveAll());

    /// <summary>
    /// Export, import the same text, then export again: the second export must equal the first
    /// exactly, so an import that adds, drops or reorders rows fails here.
    /// </summary>
    private static string RoundTrip<T>() where T : class, new()
    {
        var xml = ExportAll<T>();
        Assert.True(new ImpExManagement(DatabaseFixture.Accessor()).Import<T>(xml));
        Assert.Equal(xml, ExportAll<T>());
        return xml;
    }

    /// <summary>
    /// InlineData cannot carry a generic type argument, so RoundTrip&lt;T&gt; is looked up by
    /// reflection, which needs NonPublic and Static because it is a private static method.
    /// </summary>
    [Theory]
    [InlineData(typeof(EditCheck))]
    [InlineData(typeof(FormType))]
    [InlineData(typeof(FormSelectionList))]
    [InlineData(typeof(RecordType))]
    [InlineData(typeof(SettingsSystem))]
    [InlineData(typeof(UserRole))]
    [InlineData(typeof(UserPermission))]
    [InlineData(typeof(UserRolePermissionsAssignment))]
    [InlineData(typeof(UserProfile))]
    public void ExportedRowsImportBackUnchanged(Type table) =>
        typeof(ImpExTests).GetMethod(nameof(RoundTrip), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
            .MakeGenericMethod(table).Invoke(null, null);

    /// <summary>
    /// The cases are a non-numeric id, a root element naming another table, a Colour element, and
    /// truncated XML; each must be refused.
    /// </summary>
    [Theory]
    [InlineData("<FormType><Row><FormTypeId>x</FormTypeId></Row></FormType>")]
    [InlineData("<RecordType><Row><RecordTypeId>1</RecordTypeId></Row></RecordType>")]
    [InlineData("<FormType><Row><Colour>red</Colour></Row></FormType>")]
    [InlineData("<FormType><Row>")]
    public void FileNotValidForTheTableIsRefusedAndChangesNothing(string xml)
    {
        // Snapshot taken first so the last line can show the refused import wrote nothing at all.
        var before = ExportAll<FormType>();
        Assert.False(new ImpExManagement(DatabaseFixture.Accessor()).Import<FormType>(xml));
        Assert.Equal(before, ExportAll<FormType>());
    }

    [Fact]
    public void TickedRowIsDownloadedAndAChosenFileIsImported()
    {
        var ctx = WebContext.New();
        var page = ctx.Render<ImpExComponent>();
        // The second toggle opens the form types' table, where the row "Virologie" lives.
        page.FindAll(".sf-detail-toggle button")[1].Click();
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Virologie")).QuerySelector("input[type=checkbox]")!.Change(true);
        page.FindAll("button").First(b => b.TextContent == "Export").Click();
        // Export hands the file to the impex.download call; its second argument is the XML text.
        var download = ctx.JSInterop.Invocations["impex.download"].Single();
        Assert.Contains("<FormTypeDisplayname>Virologie</FormTypeDisplayname>", (string)download.Arguments[1]!);

        // The file the import "reads" is the download with the display name changed, so the import
        // edits the existing row.
        ctx.JSInterop.Setup<string>("impex.readFile", _ => true).SetResult(((string)download.Arguments[1]!).Replace("Virologie", "Virologie neu"));
        // The file dialog sits in the edit-check table; the form types' Import button opens it for form types.
        page.FindAll(".sf-detail-toggle button")[0].Click();
        // The second Import button is the form types' one.
        page.FindAll("button").Where(b => b.TextContent == "Import").ElementAt(1).Click();
        page.FindAll(".sf-dialog-button").First(b => b.TextContent == "OK").Click();
        Assert.Contains(page.FindAll("tr.sf-row"), r => r.TextContent.Contains("Virologie neu"));
        // A new context reads the stored row, so the import reached the database and not only the
        // page.
        Assert.True(new CorneaBankDb1Context().FormTypes.Any(f => f.FormTypeDisplayname == "Virologie neu"));
    }

    [Fact]
    public void ImportDialogClosedByItsCloseIconStaysClosedAndOpensAgain()
    {
        // Toggling the table shut and open again re-renders the dialog, which must come back
        // closed and still open on the next Import click.
        var page = WebContext.New().Render<ImpExComponent>();
        page.FindAll(".sf-detail-toggle button")[0].Click();
        page.FindAll("button").Where(b => b.TextContent == "Import").ElementAt(0).Click();
        page.Find(".sf-dialog-close").Click();
        // Folding the table away and out again renders the dialog anew; it stays closed.
        page.FindAll(".sf-detail-toggle button")[0].Click();
        page.FindAll(".sf-detail-toggle button")[0].Click();
        Assert.Empty(page.FindAll("[role=dialog]"));
        page.FindAll("button").Where(b => b.TextContent == "Import").ElementAt(0).Click();
        Assert.Single(page.FindAll("[role=dialog]"));
    }
}
