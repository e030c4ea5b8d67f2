/*
 * Admin page at /ac that runs bulk maintenance jobs over stored records and forms from button
 * handlers. Each handler builds its own data-access objects from the injected HTTP context
 * accessor, loops over the records or forms, and hands each item to a processing class. The shared
 * progress fields, progress bar and status text box report how far a job has got, and
 * StateHasChanged asks the page to re-render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.ProgressBar;
using Microsoft.AspNetCore.Authorization;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Special;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.AdminCenter;

// Pages/FormsManagement is a namespace beside this one.
using FormsManagement = PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement;

[Route("/ac")]
public partial class AdminCenter : ComponentBase
{
    [Inject] protected IHttpContextAccessor? HttpContextAccessor { get; set; }
    [Inject] protected IAuthorizationService? AuthorizationService { get; set; }
    [Inject] NavigationManager? Navigation { get; set; }
    protected Syncfusion.Blazor.Layouts.SfDashboardLayout? navigationDashboard;
    protected SfButton? btnDatenExtraktionOpen;
    protected SfButton? btnDatenExtraktionExecute;
    protected SfButton? btnUpdateRecordStatus;
    protected SfButton? btnUpdateSurgeryWithEnrollmentDate;
    protected SfButton? btnConvertCommentsForm;

    protected SfProgressBar? pbDatenExtraktion;
    protected SfTextBox? sftxtStatus;

    protected double progressValue { get; set; }
    protected double maxValue { get; set; }

    private void onBtnDatenExtraktionOpenClick(MouseEventArgs args)
    {

    }

    private async Task onbtnUpdateSurgeryWithEnrollmentDate(MouseEventArgs args)
    {
        // The whole update is handed to SurgeryModification, so this handler sets no progress or
        // status text.
        SurgeryModification surgeryModification = new SurgeryModification(HttpContextAccessor);
        surgeryModification.AddCreationDateToForm();
    }

    private async Task onbtnUpdateRecordStatusClick(MouseEventArgs args)
    {
        RecordManagement recordManagement = new RecordManagement(HttpContextAccessor);
        var records = recordManagement.RetrieveAll();

        // One status manager is reused for the whole loop, and each record is processed by its
        // record number.
        RecordStatusManager statusManager = new RecordStatusManager(HttpContextAccessor);
        int safecounter = 0;
        foreach (var record in records)
        {
            statusManager.ProcessRecord(record.RecordNumber);

        }
        // Once every record has been processed, the status box shows "Fertig." followed by the
        // counter.
        sftxtStatus.Value = "Fertig. " + safecounter.ToString();

        StateHasChanged();
    }

    private async Task onBtnDatenExtraktionExecuteClick(MouseEventArgs args)
    {
        RecordManagement recordManagement = new RecordManagement(HttpContextAccessor);
        var records = recordManagement.RetrieveAll();

        FormsManagement formsManagement = new FormsManagement(HttpContextAccessor);

        // Sorting by FormVersionId makes forms run in ascending version order.
        var forms = formsManagement.RetrieveAll().OrderBy(f => f.FormVersionId).ToList();

        // The progress bar's maximum is set and the bar refreshed before the loop starts, so
        // progress values are drawn against this maximum.
        maxValue = 50;
        await pbDatenExtraktion.RefreshAsync();
        StateHasChanged();

        int counter = 0;
        foreach (var form in forms)
        {
            // The counter goes up for every form, including those skipped for having no JSON, so
            // it shows the position in the sorted list. For example, if the first two forms have
            // no JSON, the third form shows 3.
            counter++;
            if (form.FormDataJson != null)
            {

                progressValue = counter;
                // A new post-save processor is created for each form that has JSON data.
                RecordsAndFormsManagementPostSaveProcessing rp = new RecordsAndFormsManagementPostSaveProcessing(HttpContextAccessor);
                // An exception from one form is caught, so the loop goes on with the next form.
                try
                {
                    rp.ProcessSavedForm(form);
                }
                catch (Exception)
                {

                }
                sftxtStatus.Value = counter.ToString();
                StateHasChanged();
            }


        }
    }

    private async Task onBtnConvertCommentsFormToV2(MouseEventArgs args)
    {
        RecordManagement recordManagement = new RecordManagement(HttpContextAccessor);
        // Only records of the record type with this fixed GUID are converted.
        var records = recordManagement.GetRecordByRecordType(Guid.Parse("B5531E4E-5E71-4D94-8AF4-E71CFB1C998A")).ToList();

        FormsManagement formsManagement = new FormsManagement(HttpContextAccessor);

        CommentManagement commentManagement = new CommentManagement(HttpContextAccessor, AuthorizationService);

        foreach (var record in records)
        {
            // Only the first comment form of each record is used. Records with no comment form, or
            // whose form has no JSON, are left as they are.
            var commentsfrom = formsManagement.GetFormsPerType(record.RecordNumber, CommentManagement.CommentFormType).FirstOrDefault();
            if (commentsfrom != null)
            {
                if (commentsfrom.FormDataJson != null)
                {
                    // The conversion receives the record's unique identifier together with its
                    // form.
                    commentManagement.ConvertFormV1ToV2(commentsfrom, record.RecordUniqueIdentifier);
                }
            }

        }

    }
}
