/*
 * Saves the free-text comment of the selected record and writes an audit event for each save,
 * either while the user types or when they press the save button. Both paths first strip the
 * editor markup from patientComment to decide whether anything is really there. They then build a
 * WarteListeKomplett from SelectedRecord's number, identifier and type and call
 * commentMgmt.AddComment with ref buffers. Afterwards they copy those buffers back into the page
 * fields. The auto path passes true as the last AddComment argument and logs event 903, and the
 * button path passes false and logs event 901.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Reflection.Metadata;
using Microsoft.JSInterop;
using PelleNia.Tissue.TissueServer.TissueWebApp.Services;
using Action = System.Action;
using PelleNia.Tissue.TissueServer.TissueWebApp.Helper;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Authentication;
using Microsoft.Extensions.Localization;
using PelleNia.Tissue.TissueServer.TissueWebApp.Resources.Shared;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

using Syncfusion.Blazor.DropDowns;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    public partial class RecordsBaseEm
    {


        #region AutoSave


        #region Anfang AutoSave-Kommentare
        /// <summary>
        /// wird aufgerufen, wenn Benutzer im Freitext-Kommentarfeld einen Buchstaben tippt.
        /// </summary>
        protected async void OnCommentChanged(string comments)
        {
            // Marks this save as automatic so other code that reads isManualSave can tell it apart
            // from the button save.
            isManualSave = false;

            // The check uses the bound field patientComment, not the typed comments argument.
            // Stripping the tags turns "<p><br/></p>" into "<br/>" and "<p>&nbsp;</p>" into "".
            string comparisonString = patientComment;
            comparisonString = comparisonString.Replace("<p>", "").Replace("</p>", "").Replace("&nbsp;", "");
            // A lone "<br/>" means the user emptied the editor. A single space is saved instead so
            // the stored comment is overwritten, and the clear is recorded in
            // CommentInIdleClearedByUser.
            if (comparisonString == "<br/>")
            {
                comments = " ";
                comparisonString = comments;
                CommentInIdleClearedByUser = true;
            }

            // An editor that strips to "" (for example "<p>&nbsp;</p>") triggers no save and no
            // audit event.
            if (comparisonString != null & comparisonString != "")
            {
                CurrentEditingObjectForAutoSave = new Kommentare();
                List<Kommentare> kommentareBuffer = new List<Kommentare>();
                // kommentarindex is captured here and written back after the call, so this save
                // leaves it as it was.
                int kommentarIndexBuffer = kommentarindex;
                // tempComment starts as the same fresh object as CurrentEditingObjectForAutoSave
                // and is passed by ref, so after the call it refers to whatever AddComment left
                // there.
                Kommentare tempComment = CurrentEditingObjectForAutoSave;
                string tempEditString = patientComment;
                WarteListeKomplett warteListeComplete = new WarteListeKomplett();
                warteListeComplete.EmpfRecordNumber = SelectedRecord.RecordNumber;
                warteListeComplete.EmpfRecordUniqueIdentifier = SelectedRecord.RecordUniqueIdentifier;
                warteListeComplete.EmpfRecordType = SelectedRecord.RecordType;
                commentMgmt.AddComment(comments, SelectedRecord.RecordNumber, warteListeComplete, ref kommentareBuffer, ref tempComment, ref tempEditString, true);
                itemInEdition = kommentareBuffer;
                kommentarindex = kommentarIndexBuffer;
                #region AuditLogging Klassenobjekt
                //2023-12-11: AuditLogging Klassenobjekt neu initialisieren
                List<TissueWebApp.Helper.ComparerInformationResult> comprlt = new List<Helper.ComparerInformationResult>();

                // Takes the properties that differ between the object made before the call and the
                // one in tempComment after it. The array below is sized to exactly that many
                // entries.
                comprlt = ObjectComparer.GetChangedProperties<Kommentare>(CurrentEditingObjectForAutoSave, tempComment);
                ali = new AuditLogInformation();
                ali.InformationDetails = new string[comprlt.Count()];

                #endregion AuditLogging Klassenobjekt

                commentsBuffer = kommentareBuffer;
                CurrentEditingObjectForAutoSave = tempComment;
                patientComment = tempEditString;
                // The flag is reset after each save, so it only describes the save just made.
                CommentInIdleClearedByUser = false;
                int i = 0;
                #region AblaufLogging zu Elasticsearch übergeben
                if (comprlt.Count() > 0)
                {
                    foreach (ComparerInformationResult value in comprlt)
                    {
                        // Each changed property becomes one "name: value" entry, in the order
                        // GetChangedProperties returns them.
                        ali.InformationDetails[i] = value.propertyName + ": " + value.propertyValue;
                        i++;
                    }
                }
                ali.InformationDetail = "";
                ali._logSourceName = "Record";
                ali.RecordNumber = SelectedRecord.RecordNumber.ToString();
                // Event 903 marks the typing-triggered save, and a new Guid is made for each call.
                cdbalmgmt.AddAuditLogEvent
                        (903,
                        LogEventSeverity.Debug,
                        "RecordsEmKommentarSpeicherungAuto",
                        ali,
                        "",
                        Guid.NewGuid()
                        );
                #endregion AblaufLogging zu Elasticsearch übergeben
            }
        }
        #endregion Anfang AutoSave-Kommentare

        #endregion AutoSave


        /// <summary>
        /// Speicherung des Kommentars per Button.
        /// </summary>
        /// <param name="args">args für den ButtonClick</param>
        protected async void FreitextKommentiertButtonClick(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            // Marks the save as manual before the same markup check the auto path uses.
            isManualSave = true;
            string comparisonString = patientComment;
            comparisonString = comparisonString.Replace("<p>", "").Replace("</p>", "").Replace("&nbsp;", "");
            // Here a cleared editor counts as empty, so the button saves nothing. The typing path
            // instead saves a space.
            if (comparisonString == "<br/>")
            {
                comparisonString = "";
            }
            // IsNullOrWhiteSpace also skips text that is only spaces after stripping, which the
            // auto path would still save.
            if (!string.IsNullOrWhiteSpace(comparisonString))
            {
                WarteListeKomplett warteListeComplete = new WarteListeKomplett();
                warteListeComplete.EmpfRecordNumber = SelectedRecord.RecordNumber;
                warteListeComplete.EmpfRecordUniqueIdentifier = SelectedRecord.RecordUniqueIdentifier;
                warteListeComplete.EmpfRecordType = SelectedRecord.RecordType;

                #region AuditLogging
                string bufferComment = patientComment;

                long recordNumberBufferKomm = SelectedRecord.RecordNumber;

                CurrentEditingObjectForAutoSave = new Kommentare();
                List<Kommentare> kommentareBuffer = new List<Kommentare>();
                //2023-12-11: AuditLogging Klassenobjekt neu initialisieren
                ali = new AuditLogInformation();
                Kommentare tempComment = new Kommentare();
                // tempComment2 stays a separate empty Kommentare, so the comparison below lists
                // every property AddComment set on the saved comment.
                Kommentare tempComment2 = new Kommentare();
                tempComment = CurrentEditingObjectForAutoSave;

                // patientComment goes in by ref, so AddComment can rewrite the editor text
                // directly, unlike the auto path, which goes through tempEditString.
                commentMgmt.AddComment(bufferComment, recordNumberBufferKomm, warteListeComplete, ref kommentareBuffer, ref tempComment, ref patientComment, false);
                #region AuditLogging Klassenobjekt

                List<TissueWebApp.Helper.ComparerInformationResult> comprlt = new List<Helper.ComparerInformationResult>();
                // The result gives one audit detail per changed property, so the array is sized to
                // that count.
                comprlt = ObjectComparer.GetChangedProperties<Kommentare>(tempComment2, tempComment);
                ali.InformationDetails = new string[comprlt.Count()];
                #endregion AblaufLogging Klassenobjekt
                #region AuditLogging zu Elasticsearch übergeben
                int i = 0;
                if (comprlt.Count() > 0)
                {
                    foreach (ComparerInformationResult value in comprlt)
                    {
                        ali.InformationDetails[i] = value.propertyName + ": " + value.propertyValue;
                        i++;
                    }
                }
                #endregion AblaufLogging zu Elasticsearch übergeben

                ali._logSourceName = "Record";
                // Event 901 marks the button save and keeps it apart from the automatic event 903.
                cdbalmgmt.AddAuditLogEvent
                        (901,
                        LogEventSeverity.Debug,
                        "RecordsEmKommentarSpeicherung",
                        ali,
                        "",
                        Guid.NewGuid()
                        );
                #endregion AblaufLogging zu Elasticsearch übergeben
                // After a manual save, the comment list shows the returned buffer. The list is
                // reset to exclude deleted entries, and the button text is set to offer showing
                // all entries again.
                commentsBuffer = kommentareBuffer;
                buttontext = "alle Einträge anzeigen";
                includeDetedEntriesInCommentsList = false;
            }
        }

    }
}
