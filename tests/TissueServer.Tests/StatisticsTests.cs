/*
 * Creates forms with chosen panels and creation days, then checks that the statistics page lists
 * the forms created within a date range and exports the ticked ones. The export test follows a
 * download end to end: the stored zip, a click in the download component, the export job writing
 * the file, and the endpoint serving it back. The two tests use days in different years, so
 * neither test's forms fall in the other's range.
 */
using System.IO.Compression;
using Bunit;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Statistics;
using TissueServer.DataBase;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class StatisticsTests
{
    /// <summary>A form with the given panels on a new record, created on the given day.</summary>
    private static void NewForm(DateTime created, string panelsJson)
    {
        using var db = new CorneaBankDb1Context();
        var type = db.RecordTypes.Add(new RecordType { RecordTypeGuid = Guid.NewGuid(), RecordTypeShortName = "S" }).Entity;
        // Takes the next id above the current largest, but at least 100: with a largest id of 7 it
        // is 100, and with 150 it is 151.
        var form = db.FormTypes.Add(new FormType { FormTypeId = Math.Max(100, db.FormTypes.Max(f => f.FormTypeId) + 1), FormTypeDisplayname = "F" }).Entity;
        // Saved first so the generated record type id exists before the membership and the record
        // refer to it.
        db.SaveChanges();
        db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = type.RecordTypeId, FormTypeId = form.FormTypeId, FormOrder = 1 });
        var record = db.Records.Add(new Record { RecordType = type.RecordTypeId, RecordStatus = 1, CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
        // Saving assigns the record the unique identifier that the form is then added to.
        db.SaveChanges();
        new FormsManagement(DatabaseFixture.Accessor()).AddOptionalFormToRecord(record.RecordUniqueIdentifier, form.FormTypeId, out Guid instance);
        new FormsManagement(DatabaseFixture.Accessor()).UpdateForm(instance, 1, panelsJson, true);
        // Overwrites the creation day of version 1 directly in the database, so the range filter
        // sees the given day instead of the time of the save.
        db.FormData.Where(f => f.FormInstanceGuid == instance && f.Version == 1).ExecuteUpdate(s => s.SetProperty(f => f.DateCreated, created));
    }

    private static IRenderedComponent<StatisticsPage> PageWithRange(string start, string end)
    {
        var page = WebContext.New().Render<StatisticsPage>();
        page.Find(".sf-range-start").Change(start);
        page.Find(".sf-range-end").Change(end);
        return page;
    }

    [Fact]
    public void ChoosingADateRangeListsTheFormsCreatedInIt()
    {
        NewForm(new DateTime(2002, 5, 10), "{\"panels\":[{\"PanelName\":\"Hornhaut\",\"Dicke\":\"550\"},{\"PanelName\":\"Zellen\",\"Dichte\":\"2500\"}]}");
        NewForm(new DateTime(2002, 5, 20), "{\"panels\":[{\"PanelName\":\"Spaeter\",\"X\":\"1\"}]}");

        var rows = PageWithRange("2002-05-01", "2002-05-15").FindAll("tr.sf-row");

        // Only the 10 May form lies inside 1 to 15 May; its first cell joins the panel names in
        // JSON order.
        Assert.Equal("Hornhaut, Zellen", Assert.Single(rows).QuerySelector("td").TextContent);
    }

    [Fact]
    public async Task TickedFormsAreExportedAsOneCsvPerPanelAndTheDownloadIsServed()
    {
        NewForm(new DateTime(2003, 7, 1), "{\"panels\":[{\"PanelName\":\"Spender\",\"Alter\":\"42\"},{\"PanelName\":\"Labor\",\"Wert\":\"1,5\"}]}");
        NewForm(new DateTime(2003, 7, 2), "{\"panels\":[{\"PanelName\":\"Nicht\",\"Y\":\"2\"}]}");
        var page = PageWithRange("2003-07-01", "2003-07-02");
        // Only the form holding the Spender panel is ticked for export.
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Spender")).QuerySelector("input[type=checkbox]").Change(true);
        page.Find("#ExportForms").Click();

        using var db = new CorneaBankDb1Context();
        // Takes the row with the highest export id as the one this export created.
        var download = db.ExportDownloads.OrderBy(d => d.ExportId).Last();
        Assert.Contains(download.ExportTitle, page.Find(".UI_Response").TextContent);
        Assert.Equal((2, 1, db.ProgramModules.Single(m => m.ModuleName == "Statistics").Id), (download.CreatedBy, download.DownloadType, download.RequestedInModule));
        // The zip holds one entry per panel, named after it. Each entry has a line of field names
        // and a line of values, both ending in CRLF; "1,5" is written as it stands.
        using (var zip = new ZipArchive(new MemoryStream(download.ExportData)))
            Assert.Equal(new[] { "Alter\r\n42\r\n", "Wert\r\n1,5\r\n" }, new[] { "Spender", "Labor" }.Select(n => new StreamReader(zip.GetEntry(n).Open()).ReadToEnd()));

        // "Download" claims the row for the export job, which writes the file the endpoint serves.
        var ctx = WebContext.New();
        // The download component takes configuration, and an empty one leaves every key unset.
        ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        var downloads = ctx.Render<StatisticsDownloadComponent>();
        downloads.FindAll("tr.sf-row").Last().QuerySelector("a").Click();
        ExportJobService.PrepareRequestedDownloads();
        // AsNoTracking reads the file location the job wrote, not the value on the entity this
        // context already tracks.
        var file = db.ExportDownloads.AsNoTracking().Single(d => d.ExportId == download.ExportId).FileLocationServer;
        // Executing the result resolves logging from the request services, and the memory stream
        // captures the served bytes.
        var http = new DefaultHttpContext { RequestServices = new ServiceCollection().AddLogging().BuildServiceProvider() };
        http.Response.Body = new MemoryStream();
        await ExportJobService.DownloadFile(Path.GetFileName(file)).ExecuteAsync(http);
        Assert.Equal(download.ExportData, ((MemoryStream)http.Response.Body).ToArray());
    }
}
