/*
 * Prints a record through the rendered RecordsPage and reads the downloaded PDF. SeedRecord
 * creates a new record type with a record template, one form, and one record whose form is saved
 * through FormsManagement. The tests change seeded system settings to switch between a print
 * button and a PDF drop-down, and catch the download from the pdfDownload JS interop call.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement;
using UglyToad.PdfPig;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class PrintTests
{
    /// <summary>A record type with a record template (type 2) and the record of this label with a filled form.</summary>
    private static Guid SeedRecord(string label)
    {
        Guid typeGuid = Guid.NewGuid();
        using var db = new CorneaBankDb1Context();
        // Derived ids avoid clashes with earlier runs: a current maximum of 12 gives record type
        // 13 and form type 213.
        int id = db.RecordTypes.Max(t => t.RecordTypeId) + 1;
        db.RecordTypes.Add(new RecordType { RecordTypeId = id, RecordTypeGuid = typeGuid, RecordTypeVariationGuid = Guid.NewGuid(), RecordTypeShortName = "P" + id, IsActive = true });
        db.FormTypes.Add(new FormType { FormTypeId = 200 + id, FormTypeDisplayname = "Befund" });
        db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = id, FormTypeId = 200 + id, FormOrder = 1 });
        // Template type 2 holds placeholders for the record label, RecordLabelText1 and the form
        // field Befund.
        db.RecordHtmlTemplates.Add(new RecordHtmlTemplate { RecordTypeId = id, TemplateType = 2, Template = "<h1>Akte {{RecordLabel}}</h1><table><tr><td>Name</td><td>{{RecordLabelText1}}</td></tr><tr><td>Befund</td><td>{{Befund}}</td></tr></table>" });
        var record = db.Records.Add(new Record { RecordType = id, RecordStatus = 1, RecordLabel = label, RecordLabelText1 = "Erika Muster", CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
        db.SaveChanges();
        var forms = new FormsManagement(DatabaseFixture.Accessor());
        forms.AddOptionalFormToRecord(record.RecordNumber, 200 + id, out Guid instance);
        // The "&" in the value checks that it reaches the PDF as plain text.
        forms.UpdateForm(instance, 1, "{\"panels\":[{\"Befund\":\"klar & reizfrei\"}]}", true);
        return typeGuid;
    }

    /// <summary>Sets the seeded system setting.</summary>
    private static void Setting(string key, string value)
    {
        using var db = new CorneaBankDb1Context();
        // Single throws unless the key already exists, so only seeded settings can be set.
        db.SettingsSystems.Single(s => s.ConfigKey == key).ConfigValue = value;
        db.SaveChanges();
    }

    private static (BunitContext ctx, IRenderedComponent<RecordsPage> page) OpenRecord(Guid typeGuid)
    {
        var ctx = WebContext.New();
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/records?id=" + typeGuid);
        var page = ctx.Render<RecordsPage>();
        // The new type has one record, so the first row is that record, and the double click opens
        // it.
        page.WaitForElement("tr.sf-row").DoubleClick();
        return (ctx, page);
    }

    [Fact]
    public void RecordPdfHoldsTheRecordsValuesFromItsTemplate()
    {
        Guid typeGuid = SeedRecord("P-17");
        Setting("siteName", "HOM");
        var (ctx, page) = OpenRecord(typeGuid);

        page.WaitForElement("#PrintRecord").Click();
        Assert.NotNull(page.Find("#VirologyPDF")); // the site "HOM" offers the virology order

        // Waits until the download call happens; its first argument is the file name, and its
        // second is a DotNetStreamReference holding the PDF in a MemoryStream.
        page.WaitForAssertion(() => Assert.Single(ctx.JSInterop.Invocations["pdfDownload"]));
        var download = ctx.JSInterop.Invocations["pdfDownload"].Single();
        // The file name is the record label followed by "_Akte.pdf".
        Assert.Equal("P-17_Akte.pdf", download.Arguments[0]);
        using var pdf = PdfDocument.Open(((MemoryStream)((DotNetStreamReference)download.Arguments[1]).Stream).ToArray());
        string text = pdf.GetPage(1).Text;
        Assert.Contains("Akte P-17", text);
        // Label and value cells come out as one line of text separated by a space.
        Assert.Contains("Name Erika Muster", text);
        Assert.Contains("Befund klar & reizfrei", text);
    }

    [Fact]
    public void SiteDusOffersThePdfDropDownWhoseRecordItemGivesThePdf()
    {
        Guid typeGuid = SeedRecord("P-18");
        Setting("sitesetting", "DUS");
        try
        {
            var (ctx, page) = OpenRecord(typeGuid);
            // With this site setting the page shows a PDF drop-down instead of the print button.
            Assert.Empty(page.FindAll("#PrintRecord"));
            page.Find("button:contains('PDF')").Click();
            // Menu item 99 is the record PDF.
            page.Find("button[role=menuitem][id='99']").Click();

            page.WaitForAssertion(() => Assert.Equal("P-18_Akte.pdf", ctx.JSInterop.Invocations["pdfDownload"].Single().Arguments[0]));
        }
        finally
        {
            // Runs even when an assertion fails, so the site setting does not carry over to later
            // tests in the shared database.
            Setting("sitesetting", "");
        }
    }
}
