/*
 * Drives the matching page MathingMainPage2 with records seeded per test tag: a recipient with a
 * surgery, and a donor with a graft. The test clicks a recipient row and a graft row, presses
 * Allokieren, and then reads the Matchings table, record statuses and the audit log through fresh
 * contexts. Seeded rows stay in the shared database, so each test uses its own tag, and Row's
 * Single needs those labels to be unique on the page.
 */
using AngleSharp.Dom;
using Bunit;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class MatchingTests
{
    /// <summary>A recipient with a surgery on the waiting list, and a donor with a graft, all labelled with the tag.</summary>
    private static (Record Surgery, Record Graft, Record Donor) Seed(string tag)
    {
        using var db = new CorneaBankDb1Context();
        // The template is added only if missing, because every Seed call shares it; it writes "TP"
        // plus the graft's label into p.tp, which the tests read as the allocation preview.
        if (!db.RecordHtmlTemplates.Any(t => t.RecordTypeId == 4 && t.TemplateType == 98))
            db.RecordHtmlTemplates.Add(new RecordHtmlTemplate { RecordTypeId = 4, TemplateType = 98, Template = "<p class='tp'>TP {{RecordLabel}}</p>" });
        // Fills every label text and calculated column with empty strings and backdates
        // DateCreated by five days; the allocation test expects that offset back as
        // WaitingTimeDays 5.
        Record New(int type, string label, Guid? owner) => db.Records.Add(new Record { RecordUniqueIdentifier = Guid.NewGuid(), DateCreated = DateTime.Now.AddDays(-5), DateLastModified = DateTime.Now,
            RecordType = type, CreatedBy = 1, LastModifiedBy = 1, RecordStatus = 1, RecordLabel = label, AssociatedRecordGuid = owner, RecordLabelText1 = "", RecordLabelText2 = "", RecordLabelText3 = "",
            RecordLabelText4 = "", RecordLabelText5 = "", RecordLabelText6 = "", RecordLabelText7 = "", RecordLabelText8 = "", CalculatedColumn1 = "", CalculatedColumn2 = "", CalculatedColumn3 = "",
            CalculatedColumn4 = "", CalculatedColumn5 = "", TypeRecordId = label }).Entity;
        var recipient = New(RecordType.LocationBasedNoContact, "E-" + tag, null);
        var donor = New(1, "S-" + tag, null);
        // The surgery belongs to the recipient and the graft to the donor through
        // AssociatedRecordGuid, which links the pair that an allocation joins.
        var surgery = New(RecordType.LocationBasedNoContact, "OP-" + tag, recipient.RecordUniqueIdentifier);
        var graft = New(4, "T-" + tag, donor.RecordUniqueIdentifier);
        // Saved before returning so later lookups by RecordNumber in new contexts find the rows.
        db.SaveChanges();
        return (surgery, graft, donor);
    }

    /// <summary>
    /// Each call builds a new web context, so pages do not share rendered state.
    /// </summary>
    private static IRenderedComponent<MathingMainPage2> Open() => WebContext.New().Render<MathingMainPage2>();

    /// <summary>
    /// Single throws when no row or more than one row contains the text, so a bare call also works
    /// as an existence check.
    /// </summary>
    private static IElement Row(IRenderedComponent<MathingMainPage2> page, string text) => page.FindAll("tr.sf-row").Single(r => r.TextContent.Contains(text));

    private static Matching MatchingOf(Record surgery)
    {
        using var db = new CorneaBankDb1Context();
        // Null when the surgery has no matching, which the removal test expects after confirming.
        return db.Matchings.SingleOrDefault(m => m.OprecordId == surgery.RecordNumber);
    }

    private static int Status(Record record)
    {
        using var db = new CorneaBankDb1Context();
        return db.Records.Single(r => r.RecordNumber == record.RecordNumber).RecordStatus;
    }

    /// <summary>Allocates the seeded graft to the seeded surgery and opens the allocated tab.</summary>
    private static void Allocate(IRenderedComponent<MathingMainPage2> page, string tag)
    {
        // Tab 0 lists the unallocated surgeries and grafts; tab 1 is the allocated tab.
        page.FindAll("button.sf-tab-item")[0].Click();
        Row(page, "E-" + tag).Click();
        Row(page, "T-" + tag).Click();
        page.FindAll("button.sf-button").Single(b => b.TextContent == "Allokieren").Click();
        page.FindAll("button.sf-tab-item")[1].Click();
    }

    [Fact]
    public void AllocatingWritesTheMatchingAndMovesBothToTheAllocatedTab()
    {
        var (surgery, graft, donor) = Seed("alloc");
        var page = Open();
        // A lambda, so each use queries the button anew after a re-render.
        var allocate = () => page.FindAll("button.sf-button").Single(b => b.TextContent == "Allokieren");
        // The button stays disabled until both a recipient and a graft are chosen.
        Assert.True(allocate().HasAttribute("disabled"));

        Row(page, "E-alloc").Click();
        Row(page, "T-alloc").Click();
        Assert.Contains("TP T-alloc", page.Find("p.tp").TextContent);
        Assert.False(allocate().HasAttribute("disabled"));
        allocate().Click();

        var matching = MatchingOf(surgery);
        // Compared as a tuple so a single assertion reports all three values.
        Assert.Equal((graft.RecordNumber, donor.RecordNumber, 5), (matching.TransplantatRecordId, matching.SpenderRecordId, matching.WaitingTimeDays));
        Assert.Equal((1, 1), (Status(surgery), Status(graft)));
        // Both seeded rows have left the unallocated lists.
        Assert.DoesNotContain(page.FindAll("tr.sf-row"), r => r.TextContent.Contains("-alloc"));

        page.FindAll("button.sf-tab-item")[1].Click();
        Row(page, "E-alloc").Click();
        Assert.Contains("TP T-alloc", page.Find("p.tp").TextContent);
        using var audit = new CorneaDb01AuditContext();
        Assert.Contains(audit.AuditLogs.ToList(), a => a.EventId == 1009 && a.EventData.Contains("Zugewiesen"));
    }

    [Theory]
    [InlineData("RemoveMatching", "rm")]
    [InlineData("RemoveMatchingHHDefect", "hh")]
    public void RemovingAnAllocationAfterItsConfirmationUndoesIt(string button, string tag)
    {
        var (surgery, graft, _) = Seed(tag);
        var page = Open();
        Allocate(page, tag);
        // Selecting the recipient on the allocated tab enables the removal buttons.
        Row(page, "E-" + tag).Click();

        page.Find("#" + button).Click();
        // The second dialog button cancels: the matching is kept and the dialog closes.
        page.FindAll(".sf-dialog-button")[1].Click();
        Assert.NotNull(MatchingOf(surgery));
        Assert.Empty(page.FindAll(".sf-dialog"));

        page.Find("#" + button).Click();
        // The first dialog button confirms and deletes the matching.
        page.FindAll(".sf-dialog-button")[0].Click();
        Assert.Null(MatchingOf(surgery));
        Assert.Equal((1, 1), (Status(surgery), Status(graft)));
        Assert.DoesNotContain(page.FindAll("tr.sf-row"), r => r.TextContent.Contains("E-" + tag));
        page.FindAll("button.sf-tab-item")[0].Click();
        // Both records are back on the unallocated tab; Row throws if either is missing.
        Row(page, "E-" + tag);
        Row(page, "T-" + tag);
    }

    [Fact]
    public void ASearchNarrowsEachList()
    {
        foreach (var tag in new[] { "suchA", "suchB", "suchC" })
            Seed(tag);
        var page = Open();
        // A and B are allocated and C stays unallocated, so each tab holds rows that a search must
        // filter out.
        Allocate(page, "suchA");
        Allocate(page, "suchB");
        page.Find(".sf-textbox input").Input("E-suchB");
        Assert.Contains("E-suchB", page.Find("tr.sf-row").TextContent);
        Assert.Single(page.FindAll("tr.sf-row"));

        page.FindAll("button.sf-tab-item")[0].Click();
        // The unallocated tab has one search box per list, and the second Search button applies
        // them.
        page.FindAll(".sf-textbox input")[0].Input("E-suchC");
        page.FindAll(".sf-textbox input")[1].Input("T-suchC");
        page.FindAll("button#Search")[1].Click();
        var rows = page.FindAll("tr.sf-row");
        // One row is left in each list: the recipient first, then the graft.
        Assert.Equal(2, rows.Count);
        Assert.Contains("E-suchC", rows[0].TextContent);
        Assert.Contains("T-suchC", rows[1].TextContent);
    }
}
