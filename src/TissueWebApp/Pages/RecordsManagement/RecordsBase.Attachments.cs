/*
 * Handles the attachments and signatures of the form open in the records page, using state kept in
 * the class's other part: SelectedForm, the dialog flags, formSpecToLoad and the component
 * references. Uploads add a FormAttachment row and deletes only stamp DateRemoved; either way the
 * attachment list is reloaded through LoadRequiredAttachmentList. Signing first checks the
 * signature password against the user's stored one. Signing and revoking go through
 * SignatureManager and then reload the forms and reopen the same form, so its signatures show the
 * new state.
 */
using System.Xml;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    /// <summary>
    /// Attachments (FormAttachments) and signatures (SignatureManager) of the open form. The upload
    /// types and signature reasons a form requires are declared in its FormTypeDescription as
    /// Form/UploadTypes/UploadType and Form/SignatureReasons/SignatureReason, each with ID and Text;
    /// the dialogs offer those.
    /// </summary>
    public partial class RecordsBase
    {
        [Inject]
        protected IJSRuntime AttachmentJs { get; set; }

        /// <summary>
        /// File picked in the uploader; cleared when the dialog opens and after a stored upload.
        /// </summary>
        private IBrowserFile chosenFile;
        /// <summary>
        /// Attachment waiting for confirmation in the delete dialog.
        /// </summary>
        private FormAttachment formAttachmentToDelete;
        protected string signatureErrorMessage;

        /// <summary>The ID/Text entries the open form's description declares under path; null when it declares none.</summary>
        private List<T> DeclaredInForm<T>(string path, Func<string, string, T> entry)
        {
            // No loaded description and an empty match both end as null, so callers can tell
            // "nothing declared" from a list. Example: two UploadType nodes give two entries built
            // from each node's ID and Text, either of which is null when that child is missing.
            var nodes = formSpecToLoad?.SelectNodes(path)?.Cast<XmlNode>().ToList();
            return nodes == null || nodes.Count == 0 ? null : nodes.Select(n => entry(n.SelectSingleNode("ID")?.InnerText, n.SelectSingleNode("Text")?.InnerText)).ToList();
        }

        #region attachments

        protected void OpenFileUpload()
        {
            chosenFile = null;
            VisibilityFileUpload = true;
        }

        /// <summary>
        /// Only the first file of a multi-file selection is kept.
        /// </summary>
        protected void OnFileUploadChange(UploadChangeEventArgs args) => chosenFile = args.Files?.FirstOrDefault();

        /// <summary>Stores the chosen file with the chosen upload type at the open form.</summary>
        protected async Task FileUploadUploadButtonClick(MouseEventArgs args)
        {
            // The dialog closes even when nothing can be stored; a missing file, form or upload
            // type ends the call without a message.
            VisibilityFileUpload = false;
            if (chosenFile == null || SelectedForm == null || string.IsNullOrEmpty(ddlUploadTypes?.Value))
                return;
            using var content = new MemoryStream();
            // The read limit is the file's own size, because OpenReadStream otherwise refuses
            // files above its default limit of 512,000 bytes; the whole file is held in memory
            // before it is stored.
            await chosenFile.OpenReadStream(chosenFile.Size).CopyToAsync(content);
            // The upload type's value becomes FileType, the extension is taken from the file name,
            // and DateAddded records the server's local time.
            new EntityManagement<FormAttachment>(HttpContextAccessor).Add(new FormAttachment
            {
                FormAttachmentGuid = Guid.NewGuid(), OriginalFileName = chosenFile.Name, FileType = ddlUploadTypes?.Value, Extension = Path.GetExtension(chosenFile.Name),
                FormInstanceGuid = SelectedForm.FormInstanceGuid, DateAddded = DateTime.Now, Status = 1, FileContent = content.ToArray()
            });
            chosenFile = null;
            LoadRequiredAttachmentList();
        }

        protected void FileUploadCancelButtonClick(MouseEventArgs args) => VisibilityFileUpload = false;

        protected Task OpenAttachment(RecordDoubleClickEventArgs<FormAttachment> args) => OpenAttachment(args.RowData);

        protected Task OpenAttachment(RecordClickEventArgs<FormAttachment> args) => OpenAttachment(args.RowData);

        /// <summary>Hands the file to the browser.</summary>
        private async Task OpenAttachment(FormAttachment attachment)
        {
            // The stored row is fetched again by id to read its content; First throws if it no
            // longer exists.
            var stored = new EntityManagement<FormAttachment>(HttpContextAccessor).RetrieveAll().First(a => a.FormAttachedmentId == attachment.FormAttachedmentId);
            // Passes the file name and bytes to the browser-side function attachments.open.
            await AttachmentJs.InvokeVoidAsync("attachments.open", stored.OriginalFileName, stored.FileContent);
        }

        protected void DeleteAttachButtonClick(FormAttachment attachment)
        {
            formAttachmentToDelete = attachment;
            // The file name is kept separately for the confirmation text.
            formAttchmentToDeleteFileName = attachment.OriginalFileName;
            VisibilityDeleteAttachmentDialog = true;
        }

        /// <summary>The attachment stays stored and is marked removed.</summary>
        protected void DeleteAttachConfirmButtonClick(MouseEventArgs args)
        {
            VisibilityDeleteAttachmentDialog = false;
            if (formAttachmentToDelete == null)
                return;
            var attachments = new EntityManagement<FormAttachment>(HttpContextAccessor);
            // The stored row is marked with DateRemoved and updated, not deleted, so its content
            // stays in the store.
            var stored = attachments.RetrieveAll().First(a => a.FormAttachedmentId == formAttachmentToDelete.FormAttachedmentId);
            stored.DateRemoved = DateTime.Now;
            attachments.Update(stored);
            formAttachmentToDelete = null;
            LoadRequiredAttachmentList();
        }

        protected void DeleteAttachCancelClick(MouseEventArgs args) => VisibilityDeleteAttachmentDialog = false;

        #endregion

        #region signatures

        protected void OpenSignatureDialog()
        {
            signatureErrorMessage = null;
            VisibilitySignatureMessage = true;
        }

        /// <summary>
        /// Signs the open form under the chosen reason when the password is the signed-in user's
        /// signature password (UserSettings.SignaturePW); a wrong one keeps the dialog open.
        /// </summary>
        protected void SignatureSignButtonClick(MouseEventArgs args)
        {
            int userId = CurrentUserId();
            // No settings row for the user, or no stored signature password, counts as a wrong
            // password.
            byte[] stored = new EntityManagement<UserSetting>(HttpContextAccessor).RetrieveAll().FirstOrDefault(s => s.UserId == userId)?.SignaturePw;
            string password = sftbSignaturePassword?.Value ?? "";
            // The entered password is cleared from the box before the check, so it does not stay
            // there after either outcome.
            if (sftbSignaturePassword != null)
                sftbSignaturePassword.Value = "";
            if (stored == null || !new PasswordManagement(HttpContextAccessor).VerifyPassword(password, stored))
            {
                signatureErrorMessage = "Das Signatur-Passwort ist falsch.";
                return;
            }
            VisibilitySignatureMessage = false;
            // The stored reason is the Text of the reason whose ID the dropdown holds, or null
            // when none matches.
            string reason = signatureReasons.FirstOrDefault(r => r.ID == sftbSignatureReason?.Value)?.Text;
            new SignatureManager(HttpContextAccessor).SignForm(SelectedForm.FormInstanceGuid, reason, sftbSignerName?.Value);
            ReopenSelectedForm();
        }

        protected void SignatureCancelButtonClick(MouseEventArgs args) => VisibilitySignatureMessage = false;

        /// <summary>Revokes the signatures shown for the open form.</summary>
        protected void RemoveSignaturesAsync(MouseEventArgs args)
        {
            var signatureManager = new SignatureManager(HttpContextAccessor);
            // Revoked signatures are skipped; each active one is revoked for this form.
            foreach (var signature in signaturesInSelectedForm.Where(s => !s.SignatureRevoked))
                signatureManager.RevokeSignature(signature.FormSignatureId, SelectedForm.FormInstanceGuid);
            ReopenSelectedForm();
        }

        private void ReopenSelectedForm()
        {
            ReloadForms();
            // The form is looked up again by GUID in the reloaded list so it opens with fresh
            // data; First throws if the form is no longer listed.
            OpenForm(AllFormsOfRecord.First(f => f.FormInstanceGuid == SelectedForm.FormInstanceGuid));
        }

        #endregion
    }
}
