/*
 * Drives the records page and the contamination-control page through bUnit against the shared
 * database. Each test renders a component, acts on it through rendered elements (clicks, changes,
 * typed input, file uploads), then opens a fresh context to check what was stored. A lazily seeded
 * record type, shared by every test in the class, supplies a registration form with one upload
 * type and two signature reasons. NewRecord opens a record of that type, and Newest finds its
 * latest form version by label. The signing tests first set a known signature password hash for
 * user 2, then drive the sign dialogs with a wrong password and a right one.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

/// <summary>Attachments and signatures of the open form of /records, and the contamination control.</summary>
[Collection("db")]
public class AttachmentSignatureTests
{
    /// <summary>A record type whose registration form requires a "Befundbericht" upload and a "Freigabe" and a "Zweitprüfung" signature.</summary>
    private static readonly Lazy<Guid> Seeded = new(() =>
    {
        // Lazy runs the seeding once per process, so all tests here share one record type; each
        // test passes its own label to NewRecord because Newest looks the record up with Single.
        using var db = new CorneaBankDb1Context();
        var type = db.RecordTypes.Add(new RecordType { RecordTypeGuid = Guid.NewGuid(), RecordTypeShortName = "A", RecordTypeLongName = "Anhänge", IsActive = true, IsCreatableByUser = true }).Entity;
        // Form type ids are set by hand: one above the current maximum, but at least 200.
        var form = db.FormTypes.Add(new FormType { FormTypeId = Math.Max(200, db.FormTypes.Max(f => f.FormTypeId) + 1), FormTypeDisplayname = "Befund",
            FormTypeDescription = "<Form><Page><Panel><PanelId>P1</PanelId><Prompt><Id>Nr</Id><Type>number</Type></Prompt></Panel></Page>"
                + "<UploadTypes><UploadType><ID>1</ID><Text>Befundbericht</Text></UploadType></UploadTypes>"
                + "<SignatureReasons><SignatureReason><ID>1</ID><Text>Freigabe</Text></SignatureReason><SignatureReason><ID>2</ID><Text>Zweitprüfung</Text></SignatureReason></SignatureReasons></Form>" }).Entity;
        // Saved before the membership is built so that it can read type.RecordTypeId and
        // form.FormTypeId from the saved entities.
        db.SaveChanges();
        // Marks the form as the registration form; the column mapping takes the prompt Nr into
        // RecordLabel, which is how the text typed into #fc_Nr becomes the label Newest searches
        // for.
        db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = type.RecordTypeId, FormTypeId = form.FormTypeId, FormOrder = 1, FormMinOccurance = 1, FormMaxOccurance = 1, IsRecordRegistrationForm = true, MappingActiveForNewRecord = true,
            DataExtraction = "<ColumnMapping><Column><Name>RecordLabel</Name><XPath>/doc/panels/Nr</XPath></Column></ColumnMapping>" });
        db.SaveChanges();
        return type.RecordTypeGuid;
    });

    private static (BunitContext ctx, IRenderedComponent<RecordsPage> page) NewRecord(string nr, string toolbarItem)
    {
        var ctx = WebContext.New();
        // The type's guid is put into the query before rendering, so the page finds it when it
        // starts.
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/records?id=" + Seeded.Value);
        var page = ctx.Render<RecordsPage>();
        page.Find("#NewRecord").Click();
        page.Find("#fc_Nr").Change(nr);
        page.Find("#" + toolbarItem).Click();
        // Saving finishes asynchronously; WaitForAssertion retries until #CloseRecord exists,
        // meaning the new record is open.
        page.WaitForAssertion(() => Assert.NotNull(page.Find("#CloseRecord")));
        return (ctx, page);
    }

    /// <summary>
    /// Returns the highest version among all forms of the record with that label.
    /// </summary>
    private static FormDatum Newest(string label)
    {
        using var db = new CorneaBankDb1Context();
        long nr = db.Records.Single(r => r.RecordLabel == label).RecordNumber;
        return db.FormData.Where(f => f.Record == nr).OrderByDescending(f => f.Version).First();
    }

    [Fact]
    public void AttachmentOfANewRecordIsListedUnderItsTypeOpenedAndDeletedAfterConfirmation()
    {
        var (ctx, page) = NewRecord("A-1", "AttachToNewRecord");
        // Picks option "0" of the type select; the assertion below shows it is stored as FileType
        // "1", the ID of the form's only upload type.
        page.Find(".sf-dialog select").Change("0");
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "scan.pdf"));
        page.Find("button:contains('Hochladen')").Click();

        using (var db = new CorneaBankDb1Context())
        {
            var stored = db.FormAttachments.Single(a => a.FormInstanceGuid == Newest("A-1").FormInstanceGuid);
            // The extension is taken from the uploaded file name, here ".pdf".
            Assert.Equal(("scan.pdf", "1", ".pdf"), (stored.OriginalFileName, stored.FileType, stored.Extension));
            Assert.Equal(new byte[] { 1, 2, 3 }, stored.FileContent);
        }
        var row = page.Find("#attachmentGrid tr.sf-row");
        Assert.Contains("scan.pdf", row.TextContent);
        row.Click();
        // Opening a row passes the stored bytes to the JS function attachments.open as its second
        // argument.
        Assert.Equal(new byte[] { 1, 2, 3 }, ctx.JSInterop.Invocations["attachments.open"].Single().Arguments[1]);

        page.Find("#attachmentGrid button:contains('Delete')").Click();
        // Deletion waits for the Yes button of the confirmation dialog.
        page.Find(".sf-dialog button:contains('ButtonTextYes')").Click();
        using (var db = new CorneaBankDb1Context())
            Assert.NotNull(db.FormAttachments.Single(a => a.FormInstanceGuid == Newest("A-1").FormInstanceGuid).DateRemoved);
        Assert.Contains("Keine entsprechenden Anhänge vorhanden", page.Find(".attachmentsPanel").TextContent);
    }

    [Fact]
    public void UploadWithoutATypeStoresNothing()
    {
        // The type select is left unchanged here, so the upload has no type and must store
        // nothing.
        var (_, page) = NewRecord("A-2", "AttachToNewRecord");
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1 }, "scan.pdf"));
        page.Find("button:contains('Hochladen')").Click();

        using var db = new CorneaBankDb1Context();
        Assert.DoesNotContain(db.FormAttachments, a => a.FormInstanceGuid == Newest("A-2").FormInstanceGuid);
    }

    [Fact]
    public void FormIsSignedOnlyWithTheSignersPasswordAndBothSignaturesAreListedAndRevoked()
    {
        using (var db = new CorneaBankDb1Context())
        {
            // User 2's settings are replaced so its signature password hash is the SHA-512 hash of
            // a known password.
            db.UserSettings.RemoveRange(db.UserSettings.Where(s => s.UserId == 2));
            db.UserSettings.Add(new UserSetting { UserId = 2, SignaturePw = new PasswordManagement(DatabaseFixture.Accessor()).ComputeSha512Hash("Geheim12!") });
            db.SaveChanges();
        }
        var (_, page) = NewRecord("S-1", "SaveNewRecordForm");
        int version = Newest("S-1").Version;
        // Opens the sign dialog, picks the reason by option value, types the signer into the first
        // input and the password into the second, which must be a password field.
        void Sign(string password, string reason = "0", string signer = "Dr. Muster")
        {
            page.Find("#SignForm").Click();
            page.Find(".sf-dialog select").Change(reason);
            page.FindAll(".sf-dialog input")[0].Input(signer);
            Assert.Equal("password", page.FindAll(".sf-dialog input")[1].GetAttribute("type"));
            page.FindAll(".sf-dialog input")[1].Input(password);
            page.Find("button:contains('SignatureSignButton')").Click();
        }

        Sign("falsch");
        Assert.Contains("Passwort ist falsch", page.Find(".sf-dialog").TextContent);
        // A rejected password writes no new form version.
        Assert.Equal(version, Newest("S-1").Version);
        page.Find("button:contains('SignatureCancel')").Click();

        // Reason option "0" is stored as "Freigabe"; the signature hangs on the version written by
        // signing, which has status 3.
        Sign("Geheim12!");
        var signed = Newest("S-1");
        using (var db = new CorneaBankDb1Context())
            Assert.Single(db.FormSignatures, s => s.FormVersionGuid == signed.FormVersionGuid && s.SignatureReason == "Freigabe" && s.SignerName == "Dr. Muster");
        Assert.Equal(3, signed.FormStatus);
        Sign("Geheim12!", "1", "Dr. Zwei");
        // Option "1" gives "Zweitprüfung"; the panel lists both signatures in the order they were
        // made.
        Assert.Matches("(?s)Freigabe.*Dr. Muster.*Zweitprüfung.*Dr. Zwei", page.Find(".signaturesPanel").TextContent);

        page.Find("button:contains('Signaturen entfernen')").Click();
        using (var db = new CorneaBankDb1Context())
        {
            // The two signatures sit on different versions, so all version guids of the instance
            // are collected.
            var versions = db.FormData.Where(f => f.FormInstanceGuid == signed.FormInstanceGuid).Select(f => f.FormVersionGuid).ToList();
            Assert.Equal(new[] { true, true }, db.FormSignatures.Where(s => versions.Contains(s.FormVersionGuid)).Select(s => s.SignatureRevoked));
        }
        // After the revocation the newest version has status 1 and the panel lists no signer.
        Assert.Equal(1, Newest("S-1").FormStatus);
        Assert.DoesNotContain("Dr.", page.Find(".signaturesPanel").TextContent);
    }

    [Fact]
    public void ContaminationControlSignsItsRowsWithForm47WithBackUpMediumAnd46Without()
    {
        Record[] records;
        using (var db = new CorneaBankDb1Context())
        {
            // Three records of type 2 and status 12; K-3 is never touched and must end up without
            // a form.
            records = new[] { "K-1", "K-2", "K-3" }.Select(l => db.Records.Add(new Record { RecordUniqueIdentifier = Guid.NewGuid(), RecordType = 2, RecordStatus = 12, RecordLabel = l, CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity).ToArray();
            db.UserSettings.RemoveRange(db.UserSettings.Where(s => s.UserId == 2));
            db.UserSettings.Add(new UserSetting { UserId = 2, SignaturePw = new PasswordManagement(DatabaseFixture.Accessor()).ComputeSha512Hash("Geheim12!") });
            db.SaveChanges();
        }
        var page = WebContext.New().Render<Kontaminationskontrolle>();
        Func<string, AngleSharp.Dom.IElement> row = l => page.FindAll("tr.sf-row").First(r => r.TextContent.Contains(l));
        // K-1 sets both controls; per the assertions below this yields form type 47 with both
        // values stored as "0".
        row("K-1").QuerySelector(".ikkSelf").Change("1");
        row("K-1").QuerySelector(".ikkRsm").Change("1");
        // K-2 with the back-up medium control at "3" yields form type 46 storing only
        // Eigenkontrolle.
        row("K-2").QuerySelector(".ikkSelf").Change("0");
        row("K-2").QuerySelector(".ikkRsm").Change("3");
        page.Find("#IkkSignerName").Input("Dr. Muster");
        page.Find("#IkkSignaturePassword").Input("falsch");
        page.Find("#IkkSign").Click();
        // A wrong password opens no result dialog and writes no form.
        Assert.Empty(page.FindAll(".sf-dialog"));
        using (var db = new CorneaBankDb1Context())
            Assert.DoesNotContain(db.FormData, f => f.Record == records[0].RecordNumber);

        page.Find("#IkkSignaturePassword").Input("Geheim12!");
        page.Find("#IkkSign").Click();

        // The regex accepts either order of the signed labels; the failed list must be empty.
        Assert.Matches(@"Signiert: (K-1, K-2|K-2, K-1)\s+Fehlgeschlagen:\s+OK", page.Find(".sf-dialog").TextContent);
        using (var db = new CorneaBankDb1Context())
        {
            var forms = db.FormData.Where(f => records.Select(r => r.RecordNumber).Contains(f.Record)).ToList();
            var k1 = forms.Where(f => f.Record == records[0].RecordNumber).OrderByDescending(f => f.Version).First();
            var k2 = forms.Where(f => f.Record == records[1].RecordNumber).OrderByDescending(f => f.Version).First();
            Assert.Equal((47, 3), (k1.FormType, k1.FormStatus));
            Assert.Contains("\"Eigenkontrolle\":\"0\",\"Rückstellmediumkontrolle\":\"0\"", k1.FormDataJson);
            Assert.Equal((46, 3), (k2.FormType, k2.FormStatus));
            Assert.Contains("\"Eigenkontrolle\":\"1\"}", k2.FormDataJson);
            Assert.DoesNotContain(forms, f => f.Record == records[2].RecordNumber);
            // One signature per signed row, two in all.
            Assert.Equal(2, db.FormSignatures.Count(s => s.SignerName == "Dr. Muster" && s.SignatureReason.StartsWith("Kontaminationskontrolle")));
        }
        page.Find(".sf-dialog button:contains('OK')").Click();
        Assert.Empty(page.FindAll(".sf-dialog"));
        // Closing the result dialog keeps all three rows listed, K-3 and the signed ones included.
        Assert.Equal(3, page.FindAll("tr.sf-row").Count(r => r.TextContent.Contains("K-")));
    }
}
