/*
 * Renders the virology order PDF through PdfHelper2 for donors seeded with forms 20 and 22, and
 * reads the text of the PDF's first page with PdfPig. The record is passed either as the donor or
 * as a graft linked to that donor, and both paths are expected to print the donor's form values.
 */
using System.Globalization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

[Collection("db")]
public class PdfTests
{
    /// <summary>A donor (record type 1) with the given forms (type, status, JSON), saved through FormsManagement.</summary>
    private static Record Donor(params (int type, int status, string json)[] forms)
    {
        using (var db = new CorneaBankDb1Context())
        {
            // Memberships for forms 20 and 22 on type 1 are added only when missing, because every
            // Donor call runs this.
            foreach (var type in new[] { 20, 22 }.Where(t => !db.RecordFormMemberships.Any(m => m.RecordTypeId == 1 && m.FormTypeId == t)))
                db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = 1, FormTypeId = type, FormOrder = type });
            // TypeRecordId is the identifier the PDF must print.
            var record = db.Records.Add(new Record { RecordType = 1, RecordStatus = 1, RecordLabel = "D", TypeRecordId = "SP-4711", CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
            db.SaveChanges();
            var manager = new FormsManagement(DatabaseFixture.Accessor());
            foreach (var (type, status, json) in forms)
            {
                // Adds the form and returns its instance guid, which UpdateForm then fills with
                // the given status and JSON.
                manager.AddOptionalFormToRecord(record.RecordNumber, type, out Guid instance);
                manager.UpdateForm(instance, status, json, true);
            }
            return record;
        }
    }

    private static Record GraftOf(Record donor)
    {
        using var db = new CorneaBankDb1Context();
        // The graft points to its donor through AssociatedRecordGuid.
        var graft = db.Records.Add(new Record { RecordType = 4, RecordStatus = 1, RecordLabel = "T", TypeRecordId = "", AssociatedRecordGuid = donor.RecordUniqueIdentifier, CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
        db.SaveChanges();
        return graft;
    }

    private static string Text(MemoryStream pdf)
    {
        using var document = PdfDocument.Open(pdf.ToArray());
        // ContentOrderTextExtractor returns the page text in reading order, so the regexes can
        // match a label followed by its values.
        return ContentOrderTextExtractor.GetText(document.GetPage(1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task VirologyOrderPrintsTheDonorsFormValues(bool fromGraft)
    {
        // The German culture sets the date format, so the form's ISO date is expected as
        // day.month.year followed by the time from form 22.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var donor = Donor(
            (20, 1, "{\"panels\":[{\"UntersuchungsmaterialSerum\":\"postmortem\",\"EntnahmedatumSerum\":\"2024-03-05\",\"UntersuchungsmaterialEDTA\":\"n.v.\",\"UntersuchungsanforderungSerum\":\"Ja\",\"UntersuchungsanforderungEdta\":\"Nein\",\"SonstigeUntersuchungen\":\"CMV-Serologie\"}]}"),
            (22, 1, "{\"panels\":[{\"Uhrzeit\":\"10:30\"}]}"));

        var pdf = await new PdfHelper2(DatabaseFixture.Accessor(), fromGraft ? GraftOf(donor) : donor).printVirologyOrderPDF();

        var text = Text(pdf);
        Assert.Contains("SP-4711", text);
        Assert.Matches(@"Entnahmedatum/-uhrzeit:\s+05\.03\.2024\s+10:30", text);
        Assert.Contains("CMV-Serologie", text);
        Assert.Matches(@"X\s+postmortem", text);
        Assert.Matches(@"x\s+HIV-Ig/g24Ag-Suchtest", text);
        Assert.DoesNotMatch(@"x\s+HIV-1/-2-RNA-PCR", text);
    }

    [Fact]
    public async Task VirologyOrderOfAnUnsavedFormOnlySaysSoAndNoFormGivesNull()
    {
        // A virology form saved with status 0 yields a PDF holding only the no-data message.
        var pdf = await new PdfHelper2(DatabaseFixture.Accessor(), Donor((20, 0, "{\"panels\":[]}"))).printVirologyOrderPDF();
        Assert.Contains("Es konnten keine Daten für das Virologieformular gefunden werden.", Text(pdf));

        // A donor with form 22 but no form 20 yields no PDF at all.
        Assert.Null(await new PdfHelper2(DatabaseFixture.Accessor(), Donor((22, 1, "{}"))).printVirologyOrderPDF());
    }
}
