/*
 * Tests the records list RecordsPage and the record type editor RecordTypePage through bUnit
 * against the shared test database. SeedType creates a fresh record type with two list columns,
 * two status values, two stored filters of which "Alle" is the default, a preview template and
 * three records. RecordsTests opens the list at /records?id=<type Guid> and checks columns,
 * filtering, search, stored filters, kept column widths and the preview. RecordTypePageTests adds,
 * edits and deletes types through the page's dialog. SeedType is internal so that the type-page
 * tests can reuse it.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement;
using Syncfusion.Blazor.Grids;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class RecordsTests
{
    /// <summary>A record type with list columns, two stored filters, a preview template and three records.</summary>
    internal static Guid SeedType()
    {
        using var db = new CorneaBankDb1Context();
        var guid = Guid.NewGuid();
        // Ids are assigned by hand as the current maximum plus one, and the status and filter ids
        // are derived from it as id*10 and id*10+1, so repeated seeds stay distinct.
        int id = db.RecordTypes.Max(t => t.RecordTypeId) + 1;
        db.RecordTypes.Add(new RecordType { RecordTypeId = id, RecordTypeGuid = guid, RecordTypeVariationGuid = Guid.NewGuid(), RecordTypeShortName = "T" + id, RecordTypeLongName = "Typ " + id, IsActive = true, IsCreatableByUser = true,
            CustomGridLayout = "<CustomColumns><Column><HeaderText>Name</HeaderText><ValueColumn>RecordLabelText1</ValueColumn></Column><Column><HeaderText>Status</HeaderText><ValueColumn>RecordStatus</ValueColumn></Column></CustomColumns>" });
        db.RecordStatusValues.Add(new RecordStatusValue { RecordStatusValueId = id * 10, RecordType = id, RecordStatusText = "Offen" + id, RecordStatusTextShort = "O" });
        db.RecordStatusValues.Add(new RecordStatusValue { RecordStatusValueId = id * 10 + 1, RecordType = id, RecordStatusText = "Zu" + id, RecordStatusTextShort = "Z" });
        // Worked example: for id 7 the statuses are 70 and 71, so all is "70,71" and closed is
        // "71".
        string all = id * 10 + "," + (id * 10 + 1), closed = (id * 10 + 1).ToString();
        // Inserts the default filter "Alle", which covers both statuses, and a filter "Zu" that
        // covers only the second; ExecuteSql sends the interpolated values as parameters.
        db.Database.ExecuteSql($"insert into RecordFilters (RecordFilterId, RecordFilterDisplayName, RecordType, RecordStatus, IsDefaultForRecordType) values ({id * 10}, 'Alle', {id}, {all}, 1), ({id * 10 + 1}, 'Zu', {id}, {closed}, 0)");
        // The preview template joins label and first name text; the single-click test expects "A1:
        // Anna".
        db.RecordHtmlTemplates.Add(new RecordHtmlTemplate { RecordTypeId = id, TemplateType = 1, Template = "<p class='pv'>{{RecordLabel}}: {{RecordLabelText1}}</p>" });
        // Status offset 1 gives Bert the second status, "Zu<id>", and the others the first, so the
        // "Zu" stored filter leaves only Bert.
        foreach (var (label, name, status) in new[] { ("A1", "Anna", 0), ("B2", "Bert", 1), ("C3", "Carl", 0) })
            db.Records.Add(new Record { RecordUniqueIdentifier = Guid.NewGuid(), DateCreated = DateTime.Now, DateLastModified = DateTime.Now, RecordType = id, CreatedBy = 1, LastModifiedBy = 1,
                RecordLabel = label, RecordStatus = id * 10 + status, RecordLabelText1 = name, RecordLabelText2 = "", RecordLabelText3 = "", RecordLabelText4 = "", RecordLabelText5 = "", RecordLabelText6 = "",
                RecordLabelText7 = "", RecordLabelText8 = "", CalculatedColumn1 = "", CalculatedColumn2 = "", CalculatedColumn3 = "", CalculatedColumn4 = "", CalculatedColumn5 = "", TypeRecordId = label });
        db.SaveChanges();
        return guid;
    }

    private static IRenderedComponent<RecordsPage> Open(Guid type)
    {
        var ctx = WebContext.New();
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/records?id=" + type);
        return ctx.Render<RecordsPage>();
    }

    /// <summary>
    /// Row texts are not trimmed, so the tests use Contains instead of equality.
    /// </summary>
    private static string[] Rows(IRenderedComponent<RecordsPage> page) => page.FindAll("tr.sf-row").Select(r => r.TextContent).ToArray();

    [Fact]
    public void ListShowsTheRecordsOfTheTypeInItsColumns()
    {
        var page = Open(SeedType());
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        Assert.Contains(Rows(page), r => r.Contains("Bert") && r.Contains("Zu"));
        Assert.Contains(">Name<", page.Markup);
        // The Name column must not be given the Date column type.
        Assert.NotEqual(ColumnType.Date, page.FindComponents<GridColumn>().Single(c => c.Instance.Field == "RecordLabelText1").Instance.Type);
    }

    [Fact]
    public void ColumnFilterSearchAndStoredFilterNarrowTheList()
    {
        var page = Open(SeedType());
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        // "nn" appears only in Anna, so the column filter leaves one row.
        page.Find("input[aria-label='Filter Name']").Change("nn");
        page.WaitForAssertion(() => Assert.Contains("Anna", Assert.Single(Rows(page))));
        page.Find("#RemoveAllExcelStyleFilters").Click();
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));

        // Typing alone narrows the list to Carl; the second search below is confirmed by the
        // Search button and then cleared by entering empty text, which restores all three rows.
        page.Find(".sf-grid-toolbar .sf-textbox input").Input("Carl");
        page.WaitForAssertion(() => Assert.Contains("Carl", Assert.Single(Rows(page))));
        page.Find(".sf-grid-toolbar .sf-textbox input").Input("Bert");
        page.Find("#Search").Click();
        page.WaitForAssertion(() => Assert.Contains("Bert", Assert.Single(Rows(page))));
        page.Find(".sf-grid-toolbar .sf-textbox input").Input("");
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));

        // The last dropdown button opens the stored filters, and its last menu item is "Zu", which
        // keeps only Bert's status.
        page.FindAll(".sf-dropdownbutton > button").Last().Click();
        page.WaitForElements("[role=menuitem]").Last().Click();
        page.WaitForAssertion(() => Assert.Contains("Bert", Assert.Single(Rows(page))));
    }

    [Fact]
    public void ResizedColumnWidthIsKeptForTheUser()
    {
        var type = SeedType();
        var page = Open(type);
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        var name = page.FindAll("th.sf-header").First(h => h.TextContent.StartsWith("Name"));
        name.QuerySelector(".sf-resize-handle")!.MouseDown(new Microsoft.AspNetCore.Components.Web.MouseEventArgs { ClientX = 100 });
        // Dragging from x 100 to 160 widens Name by 60 px; the expected 210px means a starting
        // width of 150px.
        page.Find(".sf-grid").MouseUp(new Microsoft.AspNetCore.Components.Web.MouseEventArgs { ClientX = 160 });

        // A new page for the same type must show the stored width, so the width is kept across
        // visits and not only in the open page.
        var again = Open(type);
        again.WaitForAssertion(() => Assert.Contains("width:210px", again.FindAll("th.sf-header").First(h => h.TextContent.StartsWith("Name")).GetAttribute("style")));
    }

    [Fact]
    public void AFilterOfOneTypeDoesNotNarrowAnotherTypesList()
    {
        var page = Open(SeedType());
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        page.Find("input[aria-label='Filter Name']").Change("nn");
        page.WaitForAssertion(() => Assert.Single(Rows(page)));

        // Navigates the same page to another new type; neither the "nn" filter nor its input text
        // may carry over.
        page.Services.GetRequiredService<NavigationManager>().NavigateTo("/records?id=" + SeedType());
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        Assert.Equal("", page.Find("input[aria-label='Filter Name']").GetAttribute("value"));
    }

    [Fact]
    public void StoredFilterAndWidthAreSetAgainAfterARecordIsOpenedAndClosed()
    {
        var page = Open(SeedType());
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        page.Find("input[aria-label='Filter Name']").Change("nn");
        var name = page.FindAll("th.sf-header").First(h => h.TextContent.StartsWith("Name"));
        name.QuerySelector(".sf-resize-handle")!.MouseDown(new Microsoft.AspNetCore.Components.Web.MouseEventArgs { ClientX = 100 });
        // Drag of 80 px on the 150px column, so 230px is expected after the record is closed.
        page.Find(".sf-grid").MouseUp(new Microsoft.AspNetCore.Components.Web.MouseEventArgs { ClientX = 180 });

        // Double-clicking the first row opens the record, and #CloseRecord returns to the list,
        // where the filter and the width must be applied again.
        page.Find("tr.sf-row").DoubleClick();
        page.WaitForElement("#CloseRecord").Click();
        page.WaitForAssertion(() => Assert.Contains("Anna", Assert.Single(Rows(page))));
        Assert.Equal("nn", page.Find("input[aria-label='Filter Name']").GetAttribute("value"));
        Assert.Contains("width:230px", page.FindAll("th.sf-header").First(h => h.TextContent.StartsWith("Name")).GetAttribute("style"));
    }

    [Fact]
    public void SingleClickShowsThePreviewFilledFromTheRecord()
    {
        var page = Open(SeedType());
        page.WaitForAssertion(() => Assert.Equal(3, Rows(page).Length));
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Anna")).Click();
        page.WaitForAssertion(() => Assert.Equal("A1: Anna", page.Find(".recordPreview .pv").TextContent));
    }
}

/// <summary>
/// Drives RecordTypePage's add, edit and delete dialog and checks the stored CustomGridLayout XML
/// and the error messages.
/// </summary>
[Collection("db")]
public class RecordTypePageTests
{
    /// <summary>Opens the add dialog with the names and adds one list column per (header, field index).</summary>
    private static IRenderedComponent<RecordTypePage> AddType(string name, params (string Header, int Field)[] columns)
    {
        var page = WebContext.New().Render<RecordTypePage>();
        page.Find("#true_add").Click();
        page.FindAll(".sf-grid-dialog input")[0].Input(name);
        page.FindAll(".sf-grid-dialog input")[1].Input(name + " lang");
        foreach (var (header, field) in columns)
        {
            page.Find(".sf-grid-dialog .sf-grid #Grid_add").Click();
            page.Find(".sf-grid-dialog .sf-grid .sf-edit-field input").Change(header);
            page.Find(".sf-grid-dialog .sf-grid select").Change(field.ToString());
            // This save commits only the column row; the dialog itself is saved by its last save
            // button.
            page.Find(".sf-grid-dialog .sf-grid .sf-edit-save").Click();
        }
        return page;
    }

    [Fact]
    public void DialogSavesATypeWithItsColumnXmlAndTheListShowsIt()
    {
        // Field index 3 has to produce ValueColumn RecordLabelText1 in the stored XML below.
        var page = AddType("Neu", ("Name", 3));
        page.FindAll(".sf-grid-dialog .sf-edit-save").Last().Click();
        const string xml = "<CustomColumns><Column><HeaderText>Name</HeaderText><ValueColumn>RecordLabelText1</ValueColumn></Column></CustomColumns>";
        using (var db = new CorneaBankDb1Context())
            Assert.Equal(xml, db.RecordTypes.Single(t => t.RecordTypeShortName == "Neu").CustomGridLayout);

        // Reopening the saved type for editing must list the Name column again, read back from the
        // XML.
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Neu")).Click();
        page.Find("#true_edit").Click();
        Assert.Contains("Name", page.Find(".sf-grid-dialog .sf-grid tr.sf-row").TextContent);
    }

    [Fact]
    public void ATypeWithRecordsIsNotDeletedAndThePageGoesOn()
    {
        // SeedType gives the type three records, which are what the delete is expected to be
        // refused for.
        var type = RecordsTests.SeedType();
        string name;
        using (var db = new CorneaBankDb1Context())
            name = db.RecordTypes.Single(t => t.RecordTypeGuid == type).RecordTypeShortName;
        var page = WebContext.New().Render<RecordTypePage>();
        WebContext.Row(page, name).Click();
        page.Find("#true_delete").Click();
        page.Find(".sf-grid-confirm button").Click();

        // The refusal is reported in a toast, and the type must still be in the database.
        Assert.Contains(name + " nicht gelöscht", page.Find(".sf-toast-content").TextContent);
        using (var db = new CorneaBankDb1Context())
            Assert.Contains(db.RecordTypes, t => t.RecordTypeGuid == type);
        // Edit still opens with the same type selected, which shows that the page keeps working
        // after the refused delete.
        page.Find("#true_edit").Click();
        Assert.Equal(name, page.FindAll(".sf-grid-dialog input")[0].GetAttribute("value"));
    }

    [Fact]
    public void AFieldAssignedTwiceIsRefused()
    {
        // Both columns use field 3, so the second assignment shows the duplicate message in the
        // dialog at once.
        var page = AddType("Doppelt", ("Name", 3), ("Vorname", 3));
        Assert.Contains("RecordTypePageLayoutDuplicateValueColumnAssignmentErrMessage", page.Find(".sf-grid-dialog .UI_Response").TextContent);
        // A save attempt shows the after-save message, and no type named "Doppelt" may be stored.
        page.FindAll(".sf-grid-dialog .sf-edit-save").Last().Click();
        Assert.Contains("RecordTypePageLayoutDuplicateValueColumnAssignmentErrMessageAfterSaveTry", page.Markup);
        using var db = new CorneaBankDb1Context();
        Assert.DoesNotContain(db.RecordTypes, t => t.RecordTypeShortName == "Doppelt");
    }
}
