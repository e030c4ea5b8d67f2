/*
 * Drives the maintenance buttons of the AdminCenter page with bUnit against the shared test
 * database and checks what they write back. RecordWithForm seeds a record type of its own whose
 * form membership maps a form path to RecordLabelText1, then a record and one saved form for it.
 * ClickButton renders a new page and clicks a button by caption. Reload then reads the record
 * through a separate context, so each assertion sees the stored row rather than the entity the
 * seeding context still tracks.
 */
using Bunit;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.AdminCenter;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

/// <summary>
/// The "db" collection shares one DatabaseFixture, and xUnit runs the tests of one collection one
/// after another, so these tests never write to the database at the same time.
/// </summary>
[Collection("db")]
public class AdminCenterTests
{
    /// <summary>A record of a new type whose form type maps "/doc/panels/Name" to RecordLabelText1, with a saved form.</summary>
    private static Record RecordWithForm(int formTypeId, string json, int signatures = 0)
    {
        using var db = new CorneaBankDb1Context();
        var type = db.RecordTypes.Add(new RecordType { RecordTypeGuid = Guid.NewGuid(), RecordTypeShortName = "AC" }).Entity;
        // The form type id is given explicitly, so it is added only when missing; the consent
        // theory calls this helper three times with id 5, and the later calls reuse the first row.
        if (!db.FormTypes.Any(f => f.FormTypeId == formTypeId))
            db.FormTypes.Add(new FormType { FormTypeId = formTypeId, FormTypeDisplayname = "AC", FormTypeDescription = "<Form/>" });
        // Saving here fills type.RecordTypeId, which the membership and the record below both
        // need.
        db.SaveChanges();
        // With form JSON {"panels":[{"Name":"Neu"}]}, the first test expects this mapping to carry
        // "Neu" into the record's RecordLabelText1.
        db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = type.RecordTypeId, FormTypeId = formTypeId, FormOrder = 1,
            DataExtraction = "<ColumnMapping><Column><Name>RecordLabelText1</Name><XPath>/doc/panels/Name</XPath></Column></ColumnMapping>" });
        // RecordLabelText1 starts as "alt", so the extraction test can pass only if the page
        // overwrote it.
        var record = db.Records.Add(new Record { RecordType = type.RecordTypeId, RecordStatus = 1, RecordLabel = "AC", RecordLabelText1 = "alt", CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
        // The record must be saved before the form, because FormDatum.Record takes the generated
        // RecordNumber.
        db.SaveChanges();
        db.FormData.Add(new FormDatum { Record = record.RecordNumber, FormType = formTypeId, FormInstanceGuid = Guid.NewGuid(), FormVersionGuid = Guid.NewGuid(), Version = 1, FormStatus = 1,
            FormDataJson = json, SignaturesPresent = signatures, CreatedBy = 2, ModifiedBy = 2, DateCreated = DateTime.Now, DateLastModified = DateTime.Now });
        db.SaveChanges();
        return record;
    }

    private static Record Reload(Record record) => new CorneaBankDb1Context().Records.Single(r => r.RecordNumber == record.RecordNumber);

    private static IRenderedComponent<AdminCenter> ClickButton(string text)
    {
        var page = WebContext.New().Render<AdminCenter>();
        // Last picks the final button whose text contains the caption, in case several match; if
        // none matches, Last throws InvalidOperationException.
        page.FindAll("button").Last(b => b.TextContent.Contains(text)).Click();
        return page;
    }

    [Fact]
    public void DataExtractionRefreshesTheRecordLabelsFromItsForm()
    {
        var record = RecordWithForm(150, "{\"panels\":[{\"Name\":\"Neu\"}]}");

        var page = ClickButton("Datenextraktion durchführen");

        Assert.Equal("Neu", Reload(record).RecordLabelText1);
        // The page's result text box must show something other than "0" after the run.
        Assert.NotEqual("0", page.Find(".sf-textbox input").GetAttribute("value"));
    }

    /// <summary>
    /// Status changes only when the form is signed and consent is "0": ("0", 1) gives 16, while a
    /// signed "1" and an unsigned "0" both leave the seeded status 1.
    /// </summary>
    [Theory]
    [InlineData("0", 1, 16)]
    [InlineData("1", 1, 1)]
    [InlineData("0", 0, 1)]
    public void RecordStatusFollowsTheSignedConsentForm(string consent, int signatures, int status)
    {
        // The consent value sits in the first panel's "Einverständnis" field of form type 5, and
        // signatures becomes the form's SignaturesPresent.
        var record = RecordWithForm(5, "{\"panels\":[{\"Einverständnis\":\"" + consent + "\"}]}", signatures);

        var page = ClickButton("Aktenstatus aktualisieren");

        Assert.Equal(status, Reload(record).RecordStatus);
        // All three rows expect the same "Fertig. 0" text, whether or not the status changed.
        Assert.Equal("Fertig. 0", page.Find(".sf-textbox input").GetAttribute("value"));
    }

    [Fact]
    public void CommentsOfVersionOneGetTheirIdentifiers()
    {
        using var db = new CorneaBankDb1Context();
        // The record is saved first so its RecordNumber can be put into the form row below.
        var record = db.Records.Add(new Record { RecordType = 3, RecordStatus = 1, RecordLabel = "E-1", CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
        db.SaveChanges();
        db.FormData.Add(new FormDatum { Record = record.RecordNumber, FormType = 34, FormInstanceGuid = Guid.NewGuid(), FormVersionGuid = Guid.NewGuid(), Version = 1, FormStatus = 1,
            FormDataJson = "{\"panels\":[{\"Kommentare\":[{\"Kommentar\":\"alt\"}]}]}", CreatedBy = 2, ModifiedBy = 2, DateCreated = DateTime.Now, DateLastModified = DateTime.Now });
        db.SaveChanges();

        ClickButton("Kommentare nach Version Konvertieren");

        // The highest Version is read, so the check holds whether the conversion rewrote version 1
        // or stored a newer version.
        var json = new CorneaBankDb1Context().FormData.Where(f => f.Record == record.RecordNumber && f.FormType == 34).OrderBy(f => f.Version).ToList().Last().FormDataJson;
        Assert.Contains("\"KommtarIdentifier\":\"", json);
        // The converted comments must contain the key "KommtarIdentifier", spelled as it stands,
        // and the record's RecordUniqueIdentifier.
        Assert.Contains(record.RecordUniqueIdentifier.ToString(), json);
    }
}
