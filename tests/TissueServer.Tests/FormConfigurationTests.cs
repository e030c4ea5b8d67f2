/*
 * Tests that a form description stored through either the inline grid or the structure editor is
 * found by DataInputValidation, that XML beside the pages survives an editor save, and that
 * selection lists and their items are saved and deleted together. Form types are checked
 * indirectly: AgeThreeIsRejected attaches an edit check to the stored form and asks the validator
 * about the value 3. All tests share the "db" collection database, so each one uses fresh names to
 * avoid clashing with rows that other tests leave behind.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.FormsManagement;

namespace TissueServer.Tests;

[Collection("db")]
public class FormConfigurationTests
{
    /// <summary>
    /// A "greater than 5" check on the form's field Age: it only rejects 3 when DataInputValidation
    /// finds the prompt Age with its type number in the form description.
    /// </summary>
    private static bool AgeThreeIsRejected(string formName)
    {
        using var db = new CorneaBankDb1Context();
        var form = db.FormTypes.Single(f => f.FormTypeDisplayname == formName);
        var set = db.EditCheckSets.Add(new EditCheckSet { EditCheckSetName = formName }).Entity;
        // The set is saved first so that its generated Id exists before the assignment below
        // refers to it through EditCheckSetId.
        db.SaveChanges();
        var assignment = db.EditCheckAssignments.Add(new EditCheckAssignment { FormTypeId = form.FormTypeId, FieldName = "Age", EditCheckAssignementType = 3, EditCheckSetId = set.Id }).Entity;
        // The assignment is saved for the same reason: the edit check needs the assignment's
        // generated EditCheckAssignmentId.
        db.SaveChanges();
        db.EditChecks.Add(new EditCheck { EditCheckSetId = set.Id, EditCheckName = "Age", EditCheckType = 4, EditCheckConfiguration = "<GreaterThan><MinValue>5</MinValue><useLimit>false</useLimit></GreaterThan>", EditCheckErrorMessage = "too young", EditCheckAssignmentId = assignment.EditCheckAssignmentId });
        db.SaveChanges();
        // Result blocks on the validation task, and the value is negated, so the helper returns
        // true when 3 fails the minimum of 5 set in the configuration XML.
        return !new DataInputValidation().ValidateDataPoint(form.FormTypeId, "Age", "3", Array.Empty<string>()).Result;
    }

    /// <summary>
    /// Changes the i-th element that matches the selector to values[i], in order, and then clicks
    /// the first save button to commit the grid row.
    /// </summary>
    private static void Edit<T>(IRenderedComponent<T> page, string inputs, params string[] values) where T : IComponent
    {
        for (var i = 0; i < values.Length; i++)
            page.FindAll(inputs)[i].Change(values[i]);
        page.Find(".sf-edit-save").Click();
    }

    /// <summary>
    /// Finds the grid row that contains the text through WebContext.Row and clicks it, which
    /// selects it for a later edit or delete button.
    /// </summary>
    private static void Row<T>(IRenderedComponent<T> page, string text) where T : IComponent => WebContext.Row(page, text).Click();

    [Fact]
    public void FormTypeSavedInlineReadsBackAsFormDescription()
    {
        var page = WebContext.New().Render<FormTypePage>();
        page.Find("#Grid_add").Click();
        // The three values fill the first three edit inputs in order, and the last is the form
        // description with a single number prompt named Age that AgeThreeIsRejected depends on.
        Edit(page, ".sf-edit-field input", "Inline form", "Inline", "<Form><Page><Panel><Prompt><Id>Age</Id><Type>number</Type></Prompt></Panel></Page></Form>");

        Assert.True(AgeThreeIsRejected("Inline form"));
    }

    [Fact]
    public void FormTypeBuiltInTheStructureEditorReadsBackAsFormDescription()
    {
        var page = WebContext.New().Render<FormTypeManager>();
        page.Find("#true_add").Click();
        page.FindAll(".sf-grid-dialog input")[0].Input("Editor form");
        page.FindAll(".sf-grid-dialog input")[1].Input("Editor");
        page.Find("button.add-page").Click();
        page.Find("button.add-panel").Click();
        page.Find("button.add-prompt").Click();
        page.Find(".prompt-id input").Input("Age");
        // The option is picked by its visible text "number", and its value attribute is what gets
        // passed to Change, so the test still works if option values and labels differ.
        page.Find("select.prompt-type").Change(page.FindAll("select.prompt-type option").First(o => o.TextContent == "number").GetAttribute("value"));
        page.Find(".sf-edit-save").Click();

        Assert.True(AgeThreeIsRejected("Editor form"));
        // After the check passes, the saved form is opened again in the editor to show that the
        // prompt Id reads back from the stored description.
        Row(page, "Editor form");
        page.Find("#true_edit").Click();
        page.WaitForAssertion(() => Assert.Equal("Age", page.Find(".prompt-id input").GetAttribute("value")));
    }

    [Fact]
    public void DeclarationOutsideThePagesSurvivesASaveInTheStructureEditor()
    {
        const string uploads = "<UploadTypes><UploadType><ID>1</ID><Text>Befundbericht</Text></UploadType></UploadTypes>";
        using var db = new CorneaBankDb1Context();
        // FormTypeId is set by hand to one more than the current maximum, and the upload
        // declarations are placed inside Form but outside any Page.
        var form = db.FormTypes.Add(new FormType { FormTypeId = db.FormTypes.Max(f => f.FormTypeId) + 1, FormTypeDisplayname = "Declaring form", FormTypeNamespace = "x",
            FormTypeDescription = "<Form><Page><Panel><Prompt><Id>Age</Id><Type>number</Type></Prompt></Panel></Page>" + uploads + "</Form>" }).Entity;
        db.SaveChanges();
        var page = WebContext.New().Render<FormTypeManager>();
        Row(page, "Declaring form");
        page.Find("#true_edit").Click();
        page.WaitForAssertion(() => Assert.Equal("Age", page.Find(".prompt-id input").GetAttribute("value")));
        // Saving without any change must rewrite the description while keeping the block that the
        // editor does not show.
        page.Find(".sf-edit-save").Click();

        // A new context is used because db still tracks the entity it inserted and would return
        // those cached values instead of what the page stored.
        Assert.Contains(uploads, new CorneaBankDb1Context().FormTypes.Single(f => f.FormTypeId == form.FormTypeId).FormTypeDescription);
    }

    [Fact]
    public void ListAndItemsAreSavedAndDeletingTheListRemovesItsItems()
    {
        var page = WebContext.New().Render<FormSelectionListPage>();
        page.Find("#Grid_add").Click();
        Edit(page, ".sf-edit-field input", "Eye side");
        // Opens the detail rows of the new list, which renders a second grid with its own add
        // button.
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Eye side")).QuerySelector(".sf-detail-toggle button").Click();
        // Index 1 is the detail grid's add button; index 0 belongs to the outer list grid.
        page.FindAll("#Grid_add")[1].Click();
        Edit(page, ".sf-edit-field input", "1", "left");

        using var db = new CorneaBankDb1Context();
        var list = db.FormSelectionLists.Single(l => l.FormSelectionListName == "Eye side");
        Assert.NotEqual(Guid.Empty, list.FormSelectionListGuid);
        Assert.Equal("left", db.FormSelectionListItems.Single(i => i.FormSelectionListId == list.Id).FormSelectionListItemText);

        Row(page, "Eye side");
        // The first delete button is the outer grid's, and the OK click confirms the dialog; the
        // checks below then expect no list row and no item rows for the old Id.
        page.FindAll("#Grid_delete")[0].Click();
        page.FindAll(".sf-dialog-button").First(b => b.TextContent == "OK").Click();
        Assert.False(db.FormSelectionLists.Any(l => l.Id == list.Id));
        Assert.False(db.FormSelectionListItems.Any(i => i.FormSelectionListId == list.Id));
    }
}
