/*
 * Tests the /records page (RecordsPage): creating records through the registration form, then
 * adding, saving, checking, deleting and locking optional forms, and advancing donors. A Lazy seed
 * creates one record type with its forms and edit checks once per process, and most tests share
 * it. Each test then renders a new page, drives it by element ids, and reads FormData,
 * ManualQueries and SdvCheckStatuses through fresh contexts. Records are found by label, so each
 * test uses its own label.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement;
using Record = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models.Record;

namespace TissueServer.Tests;

/// <summary>The new record and the opened record of /records with their forms.</summary>
[Collection("db")]
public class OpenRecordTests
{
    /// <summary>
    /// Returns an id of at least 100 that is above the current maximum: a maximum of 37 gives 100,
    /// and a maximum of 150 gives 151.
    /// </summary>
    private static int NewFormTypeId(CorneaBankDb1Context db) => Math.Max(100, db.FormTypes.Max(f => f.FormTypeId) + 1);

    private static FormType Form(CorneaBankDb1Context db, string name, params string[] numberFields)
    {
        // One numeric prompt per field name, all in panel P1; ("Nr", "Age") gives two Prompt
        // elements in that order, and that order is the order of the saved JSON.
        var prompts = string.Concat(numberFields.Select(f => $"<Prompt><Id>{f}</Id><Question>{f}?</Question><Type>number</Type></Prompt>"));
        var form = db.FormTypes.Add(new FormType { FormTypeId = NewFormTypeId(db), FormTypeDisplayname = name, FormTypeDescription = $"<Form><Page><Panel><PanelId>P1</PanelId>{prompts}</Panel></Page></Form>" }).Entity;
        // Saved at once, because NewFormTypeId reads the maximum from the database, so the next
        // form gets a higher id.
        db.SaveChanges();
        return form;
    }

    /// <summary>
    /// Maps the Nr field of the panels onto RecordLabel, which is why records can be found by the
    /// number typed into Nr.
    /// </summary>
    private const string NrIsLabel = "<ColumnMapping><Column><Name>RecordLabel</Name><XPath>/doc/panels/Nr</XPath></Column></ColumnMapping>";

    /// <summary>
    /// A record type whose registration form (Nr, Age) names the record after Nr, with an optional
    /// form whose Value must lie in 0..10 (blocking) and whose Count must be filled (not blocking).
    /// The donor (1) and graft (4) types get the same forms.
    /// </summary>
    private static readonly Lazy<(Guid type, FormType optional)> Seeded = new(() =>
    {
        // Lazy runs this body once, and only on first use, so every test that calls SeedType
        // shares the same type, forms and checks.
        using var db = new CorneaBankDb1Context();
        // The grid layout shows RecordLabel in a column headed Nr, which the tests use to find
        // record rows.
        var type = db.RecordTypes.Add(new RecordType { RecordTypeGuid = Guid.NewGuid(), RecordTypeShortName = "O", RecordTypeLongName = "Offen", IsActive = true, IsCreatableByUser = true,
            CustomGridLayout = "<CustomColumns><Column><HeaderText>Nr</HeaderText><ValueColumn>RecordLabel</ValueColumn></Column></CustomColumns>" }).Entity;
        // Saved first so type.RecordTypeId holds the database value before the memberships use it.
        db.SaveChanges();
        var registration = Form(db, "Anmeldung", "Nr", "Age");
        var optional = Form(db, "Befund", "Value", "Count");
        foreach (int typeId in new[] { type.RecordTypeId, 1, 4 })
        {
            // The registration form occurs exactly once, is marked as the registration form, and
            // supplies the label mapping for new records.
            db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = typeId, FormTypeId = registration.FormTypeId, FormOrder = 1, FormMinOccurance = 1, FormMaxOccurance = 1, IsRecordRegistrationForm = true, MappingActiveForNewRecord = true, DataExtraction = NrIsLabel });
            db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = typeId, FormTypeId = optional.FormTypeId, FormOrder = 2, FormMinOccurance = 0, FormMaxOccurance = -1 });
        }
        var set = db.EditCheckSets.Add(new EditCheckSet { EditCheckSetName = "Befund" }).Entity;
        db.SaveChanges();
        // Value gets a blocking range check of 0 to 10, and Count gets a non-blocking required
        // check; each error message is the field name plus " falsch".
        foreach (var (field, checkType, config, blocking) in new[] { ("Value", 3, "<Range><MinValue>0</MinValue><MaxValue>10</MaxValue><useLimit>true</useLimit></Range>", true), ("Count", 1, "<Required/>", false) })
        {
            var assignment = db.EditCheckAssignments.Add(new EditCheckAssignment { RecordTypeId = type.RecordTypeId, FormTypeId = optional.FormTypeId, FieldName = field, EditCheckAssignementType = 3, EditCheckSetId = set.Id }).Entity;
            // Saving here gives the assignment the id that the edit check links to.
            db.SaveChanges();
            db.EditChecks.Add(new EditCheck { EditCheckSetId = set.Id, EditCheckName = field, EditCheckType = checkType, EditCheckConfiguration = config, EditCheckIsBlocking = blocking, EditCheckErrorMessage = field + " falsch", EditCheckAssignmentId = assignment.EditCheckAssignmentId });
        }
        db.SaveChanges();
        return (type.RecordTypeGuid, optional);
    });

    private static (Guid type, FormType optional) SeedType() => Seeded.Value;

    private static IRenderedComponent<RecordsPage> Open(Guid type)
    {
        var ctx = WebContext.New();
        // The navigation comes before Render, so the page reads the record type id from the query
        // string when it initialises.
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/records?id=" + type);
        return ctx.Render<RecordsPage>();
    }

    /// <summary>Creates a record through the new-record form; the page then shows it opened.</summary>
    private static IRenderedComponent<RecordsPage> NewRecord(Guid type, string nr)
    {
        var page = Open(type);
        page.Find("#NewRecord").Click();
        page.Find("#fc_Nr").Change(nr);
        page.Find("#fc_Age").Change("40");
        page.Find("#SaveNewRecordForm").Click();
        // WaitForAssertion retries on each re-render until the close button exists, which shows
        // the new record is open.
        page.WaitForAssertion(() => Assert.NotNull(page.Find("#CloseRecord")));
        return page;
    }

    private static Record Stored(string label)
    {
        using var db = new CorneaBankDb1Context();
        // Single requires the label to be unique across the whole shared database.
        return db.Records.Single(r => r.RecordLabel == label);
    }

    private static List<FormDatum> Forms(Record record)
    {
        using var db = new CorneaBankDb1Context();
        // Ordered by FormVersionId so older versions come first.
        return db.FormData.Where(f => f.Record == record.RecordNumber).OrderBy(f => f.FormVersionId).ToList();
    }

    private static void AddOptionalForm(IRenderedComponent<RecordsPage> page, FormType optional)
    {
        page.Find("button:contains('RecordsPageOptionalForms')").Click();
        // Menu items carry the form type id as their element id.
        page.Find($"button[role=menuitem][id='{optional.FormTypeId}']").Click();
        // Opening the newly listed Befund row loads its fields into the editor.
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Befund")).Click();
    }

    private static void SaveOptionalForm(IRenderedComponent<RecordsPage> page, string value, string count)
    {
        page.Find("#fc_Value").Change(value);
        page.Find("#fc_Count").Change(count);
        page.Find("#SaveForm").Click();
    }

    [Fact]
    public void NewRecordIsSavedWithItsFormDataAndLabel()
    {
        var (type, _) = SeedType();
        var page = NewRecord(type, "N-1");

        var record = Stored("N-1");
        // The JSON holds the panel name followed by the prompts in their defined order.
        Assert.Contains(Forms(record), f => f.FormDataJson == "{\"panels\":[{\"PanelName\":\"P1\",\"Nr\":\"N-1\",\"Age\":\"40\"}]}");
        Assert.Contains("N-1", page.Find("h3").TextContent);
        page.Find("#CloseRecord").Click();
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("tr.sf-row"), r => r.TextContent.Contains("N-1")));
    }

    [Fact]
    public void NewRecordOfTheSecondVariantHasThatVariantAndItsForms()
    {
        Guid type = Guid.NewGuid();
        var variants = new List<(RecordType type, FormType registration)>();
        using (var db = new CorneaBankDb1Context())
            foreach (var name in new[] { "Eigen", "Fremd" })
            {
                // RecordTypeId is read on the next line before this loop's SaveChanges, but Form
                // calls SaveChanges, which also stores this variant.
                var variant = db.RecordTypes.Add(new RecordType { RecordTypeGuid = type, RecordTypeVariationGuid = Guid.NewGuid(), RecordTypeLongName = name, IsActive = true, IsCreatableByUser = true }).Entity;
                var registration = Form(db, name, "Nr");
                db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = variant.RecordTypeId, FormTypeId = registration.FormTypeId, FormOrder = 1, FormMinOccurance = 1, FormMaxOccurance = 1, IsRecordRegistrationForm = true, MappingActiveForNewRecord = true, DataExtraction = NrIsLabel });
                db.SaveChanges();
                variants.Add((variant, registration));
            }
        var page = Open(type);
        page.Find("button:contains('Neue Akte')").Click();
        // Both variants share one RecordTypeGuid, so the page offers a menu with one item per
        // variant, keyed by RecordTypeId.
        page.Find($"button[role=menuitem][id='{variants[1].type.RecordTypeId}']").Click();
        page.WaitForElement("#fc_Nr").Change("V-1");
        page.Find("#SaveNewRecordForm").Click();

        var record = Stored("V-1");
        Assert.Equal(variants[1].type.RecordTypeId, record.RecordType);
        // Every form of the new record belongs to the second variant's registration form.
        Assert.All(Forms(record), f => Assert.Equal(variants[1].registration.FormTypeId, f.FormType));
    }

    [Fact]
    public void OptionalFormIsAddedThenDeletedAfterConfirmation()
    {
        var (type, optional) = SeedType();
        var page = NewRecord(type, "N-2");
        AddOptionalForm(page, optional);
        // Adding the form already stores a row, before any save.
        Assert.Single(Forms(Stored("N-2")), f => f.FormType == optional.FormTypeId);

        page.Find("#DeleteForm").Click();
        page.Find("button:contains('ButtonTextYes')").Click();
        Assert.DoesNotContain(Forms(Stored("N-2")), f => f.FormType == optional.FormTypeId);
        Assert.DoesNotContain(page.FindAll("tr.sf-row"), r => r.TextContent.Contains("Befund"));
    }

    [Fact]
    public void SavedFormGetsANewVersionAndItsFailedCheckCount()
    {
        var (type, optional) = SeedType();
        var page = NewRecord(type, "N-3");
        AddOptionalForm(page, optional);
        // Value 5 is inside 0 to 10, and the empty Count fails only the non-blocking required
        // check.
        SaveOptionalForm(page, "5", "");

        var versions = Forms(Stored("N-3")).Where(f => f.FormType == optional.FormTypeId).ToList();
        // Adding stored version 1, and the save stored version 2.
        Assert.Equal(new[] { 1, 2 }, versions.Select(f => f.Version));
        Assert.Equal("{\"panels\":[{\"PanelName\":\"P1\",\"Value\":\"5\",\"Count\":\"\"}]}", versions[1].FormDataJson);
        // The form row reports the single failed check, the one on Count.
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("tr.sf-row"), r => r.TextContent.Contains("Befund") && r.TextContent.Contains("RecordsInputErros: 1")));
    }

    [Fact]
    public void BlockingEditCheckRefusesTheSaveWithItsMessage()
    {
        var (type, optional) = SeedType();
        var page = NewRecord(type, "N-4");
        AddOptionalForm(page, optional);
        // Value 11 is outside 0 to 10, so the blocking check refuses the save even though Count is
        // filled.
        SaveOptionalForm(page, "11", "1");

        // Only the version from adding is stored.
        Assert.Single(Forms(Stored("N-4")), f => f.FormType == optional.FormTypeId);
        Assert.Contains("Value falsch", page.Find(".sf-dialog").TextContent);
    }

    [Fact]
    public void QueryAndSourceDataTickAreStoredForTheField()
    {
        var (type, optional) = SeedType();
        var page = NewRecord(type, "N-5");
        AddOptionalForm(page, optional);
        // Query control 0 belongs to Value, the first field; sign control 1 belongs to Count.
        page.FindAll(".formsControlQ")[0].Click();
        page.Find(".sf-dialog textarea").Input("Bitte prüfen");
        page.Find(".sf-dialog button:contains('OK')").Click();
        page.FindAll(".formsControlS")[1].Click();

        using var db = new CorneaBankDb1Context();
        var form = Forms(Stored("N-5")).Single(f => f.FormType == optional.FormTypeId);
        // Both rows are keyed by the form instance and the field name.
        Assert.Single(db.ManualQueries, q => q.FormInstanceGuid == form.FormInstanceGuid && q.FormFieldPath == "Value" && q.QueryText == "Bitte prüfen");
        Assert.Single(db.SdvCheckStatuses, s => s.FormInstanceGuid == form.FormInstanceGuid && s.FieldName == "Count" && s.Checked);
        Assert.Contains("S ✓", page.FindAll(".formsControlS")[1].TextContent);
    }

    [Fact]
    public void AdvancingADonorWithAFailedCheckGoesOnAfterFortfuehrenAndCreatesItsGrafts()
    {
        IRenderedComponent<RecordsPage> page;
        var optional = SeedType().optional;
        using (var db = new CorneaBankDb1Context())
            page = NewRecord(db.RecordTypes.Find(1).RecordTypeGuid, "D-6");
        AddOptionalForm(page, optional);
        // The empty Count leaves a failed check on the latest version.
        SaveOptionalForm(page, "5", "");

        page.Find("#AdvanceRecord").Click();
        // The failed check stops the advance until Fortführen is chosen.
        page.Find(".sf-dialog button:contains('Fortführen')").Click();

        var donor = Stored("D-6");
        Assert.Equal(3, donor.RecordStatus);
        using var read = new CorneaBankDb1Context();
        // Advancing the donor created two type-4 records that point to it.
        Assert.Equal(2, read.Records.Count(r => r.AssociatedRecordGuid == donor.RecordUniqueIdentifier && r.RecordType == 4));
    }

    [Fact]
    public void AdvancingGoesStraightOnWhenOnlyAnOlderFormVersionFailedACheck()
    {
        IRenderedComponent<RecordsPage> page;
        var optional = SeedType().optional;
        using (var db = new CorneaBankDb1Context())
            page = NewRecord(db.RecordTypes.Find(1).RecordTypeGuid, "D-8");
        AddOptionalForm(page, optional);
        SaveOptionalForm(page, "5", "");
        // The second save fills Count, so only the older version keeps a failed check, and
        // advancing shows no dialog.
        SaveOptionalForm(page, "5", "1");

        page.Find("#AdvanceRecord").Click();

        Assert.Empty(page.FindAll(".sf-dialog"));
        Assert.Equal(3, Stored("D-8").RecordStatus);
    }

    [Fact]
    public void LockedFormOpensReadOnly()
    {
        var (type, optional) = SeedType();
        var page = NewRecord(type, "N-7");
        AddOptionalForm(page, optional);
        using (var db = new CorneaBankDb1Context())
        {
            // The status is changed in the database behind the open page.
            db.FormData.Single(f => f.Record == Stored("N-7").RecordNumber && f.FormType == optional.FormTypeId).FormStatus = 4;
            db.SaveChanges();
        }
        // Closing and reopening the record reloads its forms, so the page sees the changed status.
        page.Find("#CloseRecord").Click();
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("N-7")).DoubleClick();
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Befund")).Click();

        Assert.True(page.Find("#fc_Value").HasAttribute("readonly"));
        Assert.True(page.Find("#SaveForm").HasAttribute("disabled"));
    }
}
