/*
 * Calls the class library's services directly against the shared database, without rendering. It
 * covers record creation with labels taken from the registration form, form versions, signatures,
 * edit checks, the audit log, sort settings stored in the user profile, signature password rules
 * and hashing, and the CSV export. Helpers create a fresh record type with a single registration
 * form, so each test works on data of its own. Services are built on DatabaseFixture's HTTP
 * context accessor. Factory gives the repository a new context on each request.
 */
using System.IO.Compression;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;
using SortDirection = Syncfusion.Blazor.Grids.SortDirection;

namespace TissueServer.Tests;

[Collection("db")]
public class ClassLibraryTests
{
    /// <summary>
    /// Hands RecordManagementRepository a new context per call.
    /// </summary>
    private class Factory : IDbContextFactory<CorneaBankDb1Context>
    {
        public CorneaBankDb1Context CreateDbContext() => new();
    }

    private static IHttpContextAccessor Accessor() => DatabaseFixture.Accessor();

    // Form type ids are not generated; from 100 up they stay clear of the ids the code treats specially (5, 22, ...).
    private static int NewFormTypeId(CorneaBankDb1Context db) => Math.Max(100, (db.FormTypes.Max(f => (int?)f.FormTypeId) ?? 0) + 1);

    /// <summary>A record type whose only form type is its registration form.</summary>
    private static (RecordType type, FormType form) NewRecordType(CorneaBankDb1Context db, string description = "<Form/>", string dataExtraction = null)
    {
        // Each call creates a new type with a new guid, so tests never share record types.
        var type = db.RecordTypes.Add(new RecordType { RecordTypeGuid = Guid.NewGuid(), RecordTypeShortName = "T" }).Entity;
        var form = db.FormTypes.Add(new FormType { FormTypeId = NewFormTypeId(db), FormTypeDisplayname = "F", FormTypeDescription = description }).Entity;
        // Saved first so that the generated RecordTypeId exists for the status value and the
        // membership below.
        db.SaveChanges();
        // Status value 1 has a fixed id, so it is added only when missing; a second insert of the
        // same id would collide. NewRecord relies on it.
        if (!db.RecordStatusValues.Any(s => s.RecordStatusValueId == 1))
            db.RecordStatusValues.Add(new RecordStatusValue { RecordStatusValueId = 1, RecordType = type.RecordTypeId, RecordStatusText = "open" });
        // The single form of the type, required once and marked as its registration form;
        // dataExtraction maps its fields to record columns.
        db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = type.RecordTypeId, FormTypeId = form.FormTypeId, IsRecordRegistrationForm = true, MappingActiveForNewRecord = true, FormMinOccurance = 1, FormOrder = 1, DataExtraction = dataExtraction });
        db.SaveChanges();
        return (type, form);
    }

    /// <summary>
    /// Adds a record of a fresh type directly, without form data, created by user 2; the form type
    /// id is returned so tests can add the form as an optional form.
    /// </summary>
    private static (Record record, int formTypeId) NewRecord()
    {
        using var db = new CorneaBankDb1Context();
        var (type, form) = NewRecordType(db);
        var record = db.Records.Add(new Record { RecordType = type.RecordTypeId, RecordStatus = 1, CreatedBy = 2, LastModifiedBy = 2, DateLastModified = DateTime.Now }).Entity;
        db.SaveChanges();
        return (record, form.FormTypeId);
    }

    [Fact]
    public void NewRecordTakesItsLabelsFromTheRegistrationForm()
    {
        using var db = new CorneaBankDb1Context();
        var list = db.FormSelectionLists.Add(new FormSelectionList { FormSelectionListGuid = Guid.NewGuid(), FormSelectionListName = "Eye" }).Entity;
        list.FormSelectionListItems.Add(new FormSelectionListItem { FormSelectionListItemValue = 1, FormSelectionListItemText = "right", FormSelectionListItemActive = true });
        db.SaveChanges();
        var (type, _) = NewRecordType(db,
            $"<Form><Page><Panel><Prompt><Id>Eye</Id><Type>selection</Type><SelectionListId>{list.FormSelectionListGuid}</SelectionListId></Prompt><Prompt><Id>Born</Id><Type>date</Type></Prompt></Panel></Page></Form>",
            "<ColumnMapping><Column><Name>RecordLabel</Name><XPath>/doc/panels/ID</XPath></Column><Column><Name>RecordLabelText2</Name><XPath>/doc/panels/Eye</XPath></Column><Column><Name>RecordLabelText3</Name><XPath>/doc/panels/Born</XPath></Column></ColumnMapping>");

        // The JSON panel supplies ID, Eye and Born, which the XPaths /doc/panels/... pick up. Eye
        // "1" is resolved through the selection list to "right", and the date "2001-02-03" is
        // stored as "03.02.2001".
        var record = new RecordManagementRepository(new Factory(), NullLogger.Instance)
            .CreateNewRecord(type.RecordTypeGuid, "{\"panels\":[{\"PanelName\":\"Info\",\"ID\":\"A12\",\"Eye\":\"1\",\"Born\":\"2001-02-03\"}]}");

        using var read = new CorneaBankDb1Context();
        var stored = read.Records.Single(r => r.RecordNumber == record.RecordNumber);
        Assert.Equal(("A12", "right", "03.02.2001"), (stored.RecordLabel, stored.RecordLabelText2, stored.RecordLabelText3));
        // Creating the record leaves form versions 0 and 1.
        Assert.Equal(new[] { 0, 1 }, read.FormData.Where(f => f.Record == record.RecordNumber).Select(f => f.Version).OrderBy(v => v));
    }

    [Fact]
    public void OptionalFormIsAddedAndSavedAsNewVersion()
    {
        var (record, formTypeId) = NewRecord();
        // Adding the form writes version 1 with no data; UpdateForm writes version 2 with the
        // JSON, status 1, ModifiedBy 2 and a new FormVersionGuid.
        new FormsManagement(Accessor()).AddOptionalFormToRecord(record.RecordUniqueIdentifier, formTypeId, out Guid instance);
        new FormsManagement(Accessor()).UpdateForm(instance, 1, "{\"a\":1}", true);

        var versions = new FormsManagement(Accessor()).GetForm(instance, true).ToList();
        Assert.Equal(new[] { 2, 1 }, versions.Select(v => v.Version));
        Assert.Equal(("{\"a\":1}", 1, 2), (versions[0].FormDataJson, versions[0].FormStatus, versions[0].ModifiedBy));
        Assert.Null(versions[1].FormDataJson);
        Assert.NotEqual(versions[0].FormVersionGuid, versions[1].FormVersionGuid);
        // The record lists the single form once, as its newest version.
        Assert.Equal(versions[0].FormVersionGuid, new FormsManagement(Accessor()).GetFormsForRecordByRecordGuid(record.RecordUniqueIdentifier, false).Single().FormVersionGuid);
    }

    [Fact]
    public void SignatureIsSetAndRevoked()
    {
        var (record, formTypeId) = NewRecord();
        const string json = "{\"panels\":[{\"Befund\":\"ok\"}]}";
        new FormsManagement(Accessor()).AddOptionalFormToRecord(record.RecordUniqueIdentifier, formTypeId, out Guid instance);
        // Status 2 before signing, to compare with the status after revocation.
        new FormsManagement(Accessor()).UpdateForm(instance, 2, json, true);

        new SignatureManager(Accessor()).SignForm(instance, "checked", "Dr. Muster");
        using var db = new CorneaBankDb1Context();
        var signed = db.FormData.Where(f => f.FormInstanceGuid == instance).OrderByDescending(f => f.Version).First();
        var signature = db.FormSignatures.Single(s => s.FormVersionGuid == signed.FormVersionGuid);
        // Signing writes a version with status 3 and one signature present; the signature points
        // at that version's guid and carries user 2.
        Assert.Equal((3, 1, 2), (signed.FormStatus, signed.SignaturesPresent, signature.UserId));
        // The signature hash is the uppercase hex SHA-256 of the form JSON's UTF-8 bytes.
        Assert.Equal(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(json))), signature.SignatureHash);

        var revoked = new SignatureManager(Accessor()).RevokeSignature(signature.FormSignatureId, instance);
        // Revoking returns the form with its status back at 2, no signature present and the JSON
        // unchanged.
        Assert.Equal((2, 0, json), (revoked.FormStatus, revoked.SignaturesPresent, revoked.FormDataJson));
        // A new context is used because db still tracks the signature entity, and a query through
        // db would return its tracked values rather than the stored flag.
        Assert.True(new CorneaBankDb1Context().FormSignatures.Single(s => s.FormSignatureId == signature.FormSignatureId).SignatureRevoked);
    }

    /// <summary>
    /// Each row gives the check type, its configuration, a rejected and an accepted value, and
    /// optionally the type and value of the field Other. For example, Range 1 to 10 with useLimit
    /// rejects 11 and accepts 10; GreaterThan 5 without useLimit rejects 5 and accepts 6.
    /// </summary>
    [Theory]
    [InlineData(1, "<Required/>", "", "5")]
    [InlineData(2, "<RequiredIf><CompareToField>Other</CompareToField><Operator>=</Operator><ConditionValue></ConditionValue><isExclusive>false</isExclusive></RequiredIf>", "", "5")]
    [InlineData(3, "<Range><MinValue>1</MinValue><MaxValue>10</MaxValue><useLimit>true</useLimit></Range>", "11", "10")]
    [InlineData(4, "<GreaterThan><MinValue>5</MinValue><useLimit>false</useLimit></GreaterThan>", "5", "6")]
    [InlineData(5, "<LessThan><MaxValue>5</MaxValue><useLimit>true</useLimit></LessThan>", "6", "5")]
    [InlineData(7, "<Compare><CompareToField>Other</CompareToField><CompareToValue>3</CompareToValue></Compare>", "3", "4")]
    [InlineData(8, "<NoFutureDate><useTodaysDate>true</useTodaysDate><ReferenceValue>2000-01-01</ReferenceValue></NoFutureDate>", "2999-01-01", "2000-01-01")]
    [InlineData(2, "<RequiredIf><CompareToField>Other</CompareToField><Operator>=</Operator><ConditionValue>Yes</ConditionValue><isExclusive>false</isExclusive></RequiredIf>", "", "5", "selectyesno", "1")]
    [InlineData(2, "<RequiredIf><CompareToField>Other</CompareToField><Operator>=</Operator><ConditionValue></ConditionValue><isExclusive>false</isExclusive></RequiredIf>", "", "5", "multiselection", "")]
    public void EditCheckRejectsBadValueAndAcceptsGoodOne(int checkType, string config, string bad, string good, string otherType = "number", string otherValue = null)
    {
        using var db = new CorneaBankDb1Context();
        var list = db.FormSelectionLists.Add(new FormSelectionList { FormSelectionListGuid = Guid.NewGuid(), FormSelectionListName = "Choice" }).Entity;
        // Field is the checked number; Other takes the row's type and is tied to a selection list
        // for the selection types.
        var form = db.FormTypes.Add(new FormType { FormTypeId = NewFormTypeId(db), FormTypeDisplayname = "Checks", FormTypeDescription = $"<Form><Page><Panel><Prompt><Id>Field</Id><Type>number</Type></Prompt><Prompt><Id>Other</Id><Type>{otherType}</Type><SelectionListId>{list.FormSelectionListGuid}</SelectionListId></Prompt></Panel></Page></Form>" }).Entity;
        var set = db.EditCheckSets.Add(new EditCheckSet { EditCheckSetName = "Set" }).Entity;
        db.SaveChanges();
        // The assignment links Field of this form type to the set; it is saved first, so that its
        // id exists for the check.
        var assignment = db.EditCheckAssignments.Add(new EditCheckAssignment { FormTypeId = form.FormTypeId, FieldName = "Field", EditCheckAssignementType = 3, EditCheckSetId = set.Id }).Entity;
        db.SaveChanges();
        db.EditChecks.Add(new EditCheck { EditCheckSetId = set.Id, EditCheckName = "Field", EditCheckType = checkType, EditCheckConfiguration = config, EditCheckErrorMessage = "wrong", EditCheckAssignmentId = assignment.EditCheckAssignmentId });
        db.SaveChanges();

        // The page's other field "Other" carries otherValue, else the same value, for the checks that compare with it.
        var check = (string value) => new DataInputValidation().ValidateDataPoint(form.FormTypeId, "Field", value, new[] { "x|Other|" + (otherValue ?? value) });
        // A rejected value yields exactly the check's configured message.
        Assert.Equal(new[] { "wrong" }, check(bad).ErrorMessages);
        var passed = check(good);
        Assert.True(passed.Result);
        Assert.Empty(passed.ErrorMessages);
    }

    [Fact]
    public void AuditLogIsListedNewestFirst()
    {
        using (var db = new CorneaBankDb1Context())
        {
            // The module "Record" must already exist; the audit ids are set by hand as the current
            // maximum plus one.
            int module = db.ProgramModules.Single(m => m.ModuleName == "Record").Id;
            int id = (db.AuditLogs.Max(a => (int?)a.Id) ?? 0) + 1;
            // Timestamps far in the future put these two entries ahead of any others in a
            // newest-first list.
            db.AuditLogs.AddRange(
                new AuditLog { Id = id, Timestamp = new DateTime(2998, 1, 1), ModuleId = module, LoggedOnUserId = 2, EventData = "older" },
                new AuditLog { Id = id + 1, Timestamp = new DateTime(2999, 1, 1), ModuleId = module, LoggedOnUserId = 2, EventData = "newer" });
            db.SaveChanges();
        }

        var entries = new AuditLogManagement(Accessor()).RetrieveAll();
        Assert.Equal(new[] { "newer", "older" }, entries.Take(2).Select(a => a.EventData));
        // The entries come with their module and logged-on user loaded.
        Assert.Equal(("Record", DatabaseFixture.LogonName), (entries[0].Module.ModuleName, entries[0].LoggedOnUser.LogonName));
    }

    [Fact]
    public async Task SortSettingIsStoredInProfileAndReadBack()
    {
        var sort = new SortManagement(Accessor());
        // Settings are read for grid "RecordsGrid" first, so the applied sort is stored under that
        // grid name.
        sort.ReadSortSettings(new UserProfileManagement(Accessor()).getUserProfile(2), "RecordsGrid");
        await sort.OnSortApplied(new SortItem { sortedColumn = "RecordLabel", sortDirection = SortDirection.Descending }, true);

        var profile = new UserProfileManagement(Accessor()).getUserProfile(2);
        // The profile keeps a JSON array of grid name to column and direction.
        Assert.Equal("[{\"RecordsGrid\":{\"sortedColumn\":\"RecordLabel\",\"sortDirection\":\"Descending\"}}]", profile.SortSettings);
        // A fresh SortManagement reads the stored setting back from the profile.
        var read = new SortManagement(Accessor());
        read.ReadSortSettings(profile, "RecordsGrid");
        Assert.Equal("RecordLabel", (await read.applySort()).sortedColumn);
        Assert.Equal(SortDirection.Descending, read.gridsortDirection);
    }

    /// <summary>
    /// Only "Abcdef1!" passes: an all-lowercase password fails, as does one without a digit, one
    /// without "!", one of five characters, and one with "#" in place of "!".
    /// </summary>
    [Theory]
    [InlineData("Abcdef1!", true)]
    [InlineData("abcdef1!", false)]
    [InlineData("Abcdefg!", false)]
    [InlineData("Abcdef12", false)]
    [InlineData("Abc1!", false)]
    [InlineData("Abcdef1#", false)]
    public void SignaturePasswordRulesAndHash(string password, bool complex)
    {
        var passwords = new PasswordManagement(Accessor());
        Assert.Equal(complex, passwords.IsPasswordComplex(password));
        byte[] hash = passwords.ComputeSha512Hash(password);
        // The hash is plain SHA-512 over the UTF-8 bytes, with no salt.
        Assert.Equal(SHA512.HashData(Encoding.UTF8.GetBytes(password)), hash);
        Assert.True(passwords.VerifyPassword(password, hash));
        Assert.False(passwords.VerifyPassword(password + "x", hash));
    }

    [Fact]
    public void CsvExportWritesOneFilePerPanelAndZipsThem()
    {
        // Builds one entry: the panel name, then the field name and value.
        static KeyValuePair<string, KeyValuePair<string, string>> F(string panel, string key, string value) => new(panel, new(key, value));
        var rows = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>
        {
            new() { F("Spender", "PanelName", "Spender"), F("Spender", "Name", "Muster"), F("Spender", "Alter", "42") },
            new() { F("Spender", "PanelName", "Spender"), F("Spender", "Name", "Beispiel"), F("Spender", "Alter", "7") },
            new() { F("Labor", "PanelName", "Labor"), F("Labor", "Wert", "1,5") },
        };
        // The export folder is the Windows path C:\Setup\HHBExport\, a relative name on Linux: run in a temp dir.
        string cwd = Directory.GetCurrentDirectory(), temp = Directory.CreateTempSubdirectory().FullName;
        // The working directory is restored and the temp folder deleted in finally, even when an
        // assertion fails.
        Directory.SetCurrentDirectory(temp);
        try
        {
            // The zip holds one file per panel, named after it. The PanelName column is left out,
            // separators are semicolons and lines end in CRLF. Text such as "Muster" is quoted,
            // while "42" and "1,5" are not.
            var export = new CSVService().exportDataToCSV(rows, 2);
            using var zip = new ZipArchive(new MemoryStream(export.ExportData));
            var files = zip.Entries.ToDictionary(e => e.Name, e => new StreamReader(e.Open()).ReadToEnd());
            Assert.Equal(2, files.Count);
            Assert.Equal("Name;Alter\r\n\"Muster\";42\r\n\"Beispiel\";7\r\n", files["Spender"]);
            Assert.Equal("Wert\r\n1,5\r\n", files["Labor"]);
            // A second export of the same minute gets a zip of its own, holding only its rows.
            using var second = new ZipArchive(new MemoryStream(new CSVService().exportDataToCSV(rows.Skip(2).ToList(), 2).ExportData));
            Assert.Equal("Wert\r\n1,5\r\n", new StreamReader(second.Entries.Single().Open()).ReadToEnd());
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(temp, true);
        }
    }
}
