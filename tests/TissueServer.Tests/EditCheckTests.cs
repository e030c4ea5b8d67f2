/*
 * Tests the edit-check admin pages with bUnit and then the validator those pages configure. The
 * theory adds a form with two number prompts, assigns a check to its Field through the assignment
 * dialog, and then calls DataInputValidation.ValidateDataPoint: the bad value must fail with the
 * dialog's message and the good one must pass. The other tests create a check set and a check
 * through their grids, show that a set still in use survives a confirmed delete, and edit a check
 * inline. Choose picks a select option by its visible text, and Tick ticks a labelled checkbox.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks;
using PelleNia.Tissue.TissueServer.TissueWebApp.TissueWebApp4.Pages.EditChecks;

namespace TissueServer.Tests;

[Collection("db")]
public class EditCheckTests
{
    /// <summary>
    /// The select is changed to the option's value attribute, which is the same value a user's
    /// choice would give the page's binding.
    /// </summary>
    private static void Choose<T>(IRenderedComponent<T> page, string select, string text) where T : IComponent =>
        page.Find(select).Change(page.FindAll(select + " option").First(o => o.TextContent == text).GetAttribute("value"));

    private static void Tick<T>(IRenderedComponent<T> page, string label) where T : IComponent =>
        page.FindAll("label.sf-checkbox").First(l => l.TextContent == label).QuerySelector("input").Change(true);

    /// <summary>
    /// Each row gives the check, its limits (comma-separated, filled into the number inputs in
    /// order), an optional checkbox, whether to compare with Other, and a bad and a good value. For
    /// example, Range 1,10 with "Grenzwert gültig" ticked rejects 11 and accepts 10, while
    /// GreaterThan 5 with no tick rejects 5 and accepts 6.
    /// </summary>
    [Theory]
    [InlineData("Required", "", "Required", false, "", "5")]
    [InlineData("RequiredIf", "", "leeren Wert verwenden", true, "", "5")]
    [InlineData("Range", "1,10", "Grenzwert gültig", false, "11", "10")]
    [InlineData("GreaterThan", "5", "", false, "5", "6")]
    [InlineData("LessThan", "5", "Grenzwert gültig", false, "6", "5")]
    [InlineData("Compare", "3", "", true, "3", "4")]
    [InlineData("NoFutureDate", "", "Immer aktuelles Datum nutzen", false, "2999-01-01", "2000-01-01")]
    public void AssignmentSavedInTheDialogMakesTheFieldCheckRejectABadValue(string check, string numbers, string tick, bool compareOther, string bad, string good)
    {
        var formName = "Checked " + check;
        using (var db = new CorneaBankDb1Context())
        {
            // The id is set to the current maximum plus one, and the namespace "x" matches the
            // prefix of the data point passed to the validator below.
            var form = db.FormTypes.Add(new FormType { FormTypeId = db.FormTypes.Max(f => f.FormTypeId) + 1, FormTypeDisplayname = formName, FormTypeNamespace = "x",
                FormTypeDescription = "<Form><Page><Panel><Prompt><Id>Field</Id><Type>number</Type></Prompt><Prompt><Id>Other</Id><Type>number</Type></Prompt></Panel></Page></Form>" }).Entity;
            db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = 1, FormType = form });
            db.SaveChanges();
        }
        var page = WebContext.New().Render<EditCheckAssignPage>();
        page.Find("#Grid_add").Click();
        Choose(page, "#RecordTypeId", "Spender");
        Choose(page, "#FormTypeId", formName);
        Choose(page, "#FieldName", "Field");
        Choose(page, "#DataInputValidatorName", check);
        if (compareOther) Choose(page, "#FormFields", "Other");
        // The operator select is shown only for some checks; when it is there, "=" is chosen.
        if (page.FindAll("#Operator").Count > 0) Choose(page, "#Operator", "=");
        var values = numbers.Split(',', StringSplitOptions.RemoveEmptyEntries);
        for (var i = 0; i < values.Length; i++)
            page.FindAll(".sf-grid-dialog input[type=number]")[i].Change(values[i]);
        if (tick != "") Tick(page, tick);
        page.Find("#ErrMsg").Input("wrong");
        page.Find(".sf-edit-save").Click();

        int formTypeId = new CorneaBankDb1Context().FormTypes.Single(f => f.FormTypeDisplayname == formName).FormTypeId;
        // The extra data point joins the namespace x, the prompt Other and the tested value with
        // "|", so Other always holds the same value as Field.
        var validate = (string value) => new DataInputValidation().ValidateDataPoint(formTypeId, "Field", value, new[] { "x|Other|" + value });
        // A rejected value must yield exactly one message, the "wrong" text entered in the dialog.
        Assert.Equal(new[] { "wrong" }, validate(bad).ErrorMessages);
        Assert.Empty(validate(good).ErrorMessages);
    }

    [Fact]
    public void CheckAndSetAreSavedAndListedAndASetInUseIsNotDeleted()
    {
        var page = WebContext.New().Render<EditCheckPage>();
        var sets = page.FindComponent<EditCheckSetComponent>();
        // The first add button within the sets component is clicked, in case it renders more than
        // one.
        sets.FindAll("#Grid_add")[0].Click();
        sets.Find(".sf-edit-field input").Change("Blood values");
        sets.Find(".sf-edit-save").Click();
        using var db = new CorneaBankDb1Context();
        var set = db.EditCheckSets.Single(s => s.EditCheckSetName == "Blood values");
        // The set's guid is never entered in the dialog, yet it must be stored as a non-empty
        // value.
        Assert.NotEqual(Guid.Empty, set.EditCheckSetGuid);

        var checks = page.FindComponent<EditCheckComponent>();
        checks.Find("#Grid_add").Click();
        Choose(checks, "#EditCheckSetId", "Blood values");
        // The inputs are filled by position: the name "Hb", then "3", then the configuration
        // "<Required/>".
        var inputs = new[] { "Hb", "3", "<Required/>" };
        for (var i = 0; i < inputs.Length; i++)
            checks.FindAll(".sf-edit-field input")[i].Change(inputs[i]);
        checks.Find(".sf-edit-save").Click();
        Assert.Equal(set.Id, db.EditChecks.Single(c => c.EditCheckName == "Hb").EditCheckSetId);
        // The check's grid row must show the set's name, not only its id.
        Assert.Contains("Blood values", WebContext.Row(checks, "Hb").TextContent);

        sets.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Blood values")).Click();
        sets.Find("#Grid_delete").Click();
        sets.FindAll(".sf-grid-confirm button").First(b => b.TextContent == "OK").Click();
        // After a confirmed delete, the set that the check still uses stays both in the database
        // and in the grid.
        Assert.True(db.EditCheckSets.Any(s => s.Id == set.Id));
        Assert.Contains(sets.FindAll("tr.sf-row"), r => r.TextContent.Contains("Blood values"));
    }

    [Fact]
    public void CheckEditedInlineIsStored()
    {
        using var db = new CorneaBankDb1Context();
        var set = db.EditCheckSets.Add(new EditCheckSet { EditCheckSetName = "Electrolytes" }).Entity;
        // The set is saved first so set.Id can be given to the check.
        db.SaveChanges();
        var check = db.EditChecks.Add(new EditCheck { EditCheckSetId = set.Id, EditCheckName = "Natrium", EditCheckType = 1, EditCheckConfiguration = "<Required/>" }).Entity;
        db.SaveChanges();
        var checks = WebContext.New().Render<EditCheckComponent>();
        WebContext.Row(checks, "Natrium").Click();
        checks.Find("#Grid_edit").Click();
        // The first edit input is the check's name.
        checks.FindAll(".sf-edit-field input")[0].Change("Kalium");
        checks.Find(".sf-edit-save").Click();

        // A fresh context reads the stored name, not the entity the seeding context still tracks.
        Assert.Equal("Kalium", new CorneaBankDb1Context().EditChecks.Single(c => c.Id == check.Id).EditCheckName);
    }
}
