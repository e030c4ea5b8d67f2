/*
 * Supplies helper logic for a Blazor records page as part of the RecordsBase component. It builds
 * an explant date and time from a record's form JSON, and turns a column field name into a display
 * string taken from a Record. It also reloads the record list when a label print menu item is
 * chosen, and adds a CSS class to matching grid rows. Unknown field names yield "n.v.", and the
 * two label dates are shown as short dates when they parse.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.RecordsManagement
{
    public partial class RecordsBase : ComponentBase
    {
        /// <summary>
        /// Reads the record's forms, takes the first one with FormType 22, and combines its
        /// "Entnahmedatum" and "Uhrzeit" fields from the first panel. If the form, its JSON, either
        /// field, or either parse is missing or fails, it returns null. For example, a date text
        /// with no time part and a time of "14:30" give that day at 14:30.
        /// </summary>
        public DateTime? GetExplantDateTime(long RecordId)
        {
            TissueServerClassLibrary.V2.Data.DataEntry.RecordManagement recordManagement = new TissueServerClassLibrary.V2.Data.DataEntry.RecordManagement(this.HttpContextAccessor);
            TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement formsManagement = new TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement(this.HttpContextAccessor);

            var formsForRecord = formsManagement.GetFormsForRecord(RecordId);
            // FirstOrDefault yields null when no form has type 22. If several do, only the first
            // is read.
            var explantForm = formsForRecord.Where(f => f.FormType == 22).FirstOrDefault();

            if (explantForm != null && explantForm.FormDataJson != null)
            {
                // Newtonsoft Lib anbinden .NET JSON-Library.  install-Package Newtonsoft.Json

                var data1 = JObject.Parse(explantForm.FormDataJson);
                // Both fields come from element 0 of the "panels" array. A key that is absent
                // yields null, which the next check rejects.
                dynamic dateText = data1["panels"][0]["Entnahmedatum"];
                dynamic timeText = data1["panels"][0]["Uhrzeit"];
                if (dateText != null && timeText != null)
                {
                    // Empty strings are turned away before parsing, so they also lead to null.
                    if (dateText.ToString() != "" && timeText.ToString() != "")
                    {
                        DateTime dateTime;

                        if (DateTime.TryParse(dateText.ToString(), out dateTime))
                        {
                            TimeSpan ts1;
                            if (TimeSpan.TryParse(timeText.ToString(), out ts1))
                            {
                                // The time span's ticks are added to the parsed date. If the date
                                // text already carried a time of day, the two add up.
                                dateTime = dateTime.AddTicks(ts1.Ticks);
                                return dateTime;
                            }
                        }
                    }

                }

            }

            return null;
        }

        /// <summary>
        /// Maps a field name to the matching Record property as text through a switch. The testi
        /// argument isn't read, and isDate is overwritten in the date cases, so its incoming value
        /// doesn't change the result.
        /// </summary>
        public string GeValueColumn(Record rec, string fieldname, XmlNode testi, bool isDate)
        {
            // This fallback is returned by the default case for any field name not listed.
            string value = "n.v.";




            TissueServerClassLibrary.V2.Data.DataEntry.RecordManagement recordManagement = new TissueServerClassLibrary.V2.Data.DataEntry.RecordManagement(this.HttpContextAccessor);
            TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement formsManagement = new TissueServerClassLibrary.V2.Data.DataEntry.FormsManagement(this.HttpContextAccessor);


            DateTime dateTime;

            switch (fieldname)
            {
                //Metas
                case "RecordNumber":

                    return rec.RecordNumber.ToString();

                case "DateCreated":

                    return rec.DateCreated.ToString();

                //Labels
                case "RecordLabel":

                    return rec.RecordLabel.ToString();
                case "RecordLabelText1":
                 
                    // The label text and calculated column cases return the property unchanged, so
                    // a null passes through rather than becoming "n.v.".
                    return rec.RecordLabelText1 ;
                case "RecordLabelText2":
           
                    return rec.RecordLabelText2 ;
                case "RecordLabelText3":
           
                    return rec.RecordLabelText3 ;
                case "RecordLabelText4":
          
                    return rec.RecordLabelText4 ;
                case "RecordLabelText5":
              
                    return rec.RecordLabelText5 ;
                case "RecordLabelText6":
               
                    return rec.RecordLabelText6 ;
                case "RecordLabelText7":
                 
                    return rec.RecordLabelText7 ;
                case "RecordLabelText8":

                    return rec.RecordLabelText8 ;
                //calculated
                case "CalculatedColumn1":
             
                    return rec.CalculatedColumn1 ;
                case "CalculatedColumn2":
               
                    return rec.CalculatedColumn2 ;
                case "CalculatedColumn3":
               
                    return rec.CalculatedColumn3 ;
                case "CalculatedColumn4":
            
                    return rec.CalculatedColumn4 ;
                case "CalculatedColumn5":
            
                    return rec.CalculatedColumn5 ;
                case "TypeRecordId":

                    // A null TypeRecordId is shown as "n.v.", like an unknown field.
                    if(rec.TypeRecordId != null)
                    {
                        return rec.TypeRecordId.ToString();
                    }
                    else
                    {
                        return "n.v.";
                    }
                case "RecordLabelDate1":
                  
                    // The value goes through ToString and TryParse so that it can be reformatted
                    // with ToShortDateString. When parsing fails, the raw ToString text is
                    // returned instead.
                    isDate = DateTime.TryParse( rec.RecordLabelDate1.ToString(), out dateTime);
                    if (isDate)
                    {
                        value = dateTime.ToShortDateString();
                        return value;
                    }
                    else
                    {
                        return rec.RecordLabelDate1.ToString();
                    }

                case "RecordLabelDate2":
                    
                    isDate = DateTime.TryParse( rec.RecordLabelDate2.ToString(), out dateTime);
                    if (isDate)
                    {
                        value = dateTime.ToShortDateString();
                        return value;
                    }
                    else
                    {
                        return rec.RecordLabelDate2.ToString();
                    }


                default:
                    return value;
            }
        }

        /// <summary>
        /// Stores the chosen menu item's Id as the selected label print, then awaits
        /// LoadRecordList. StateHasChanged is called before and after the load, so the page renders
        /// once more after the reload finishes.
        /// </summary>
        protected async Task SelectLabelPrint(MenuEventArgs args)
        {
            StateHasChanged();
            selectedLabelPrint = args.Item.Id;
            await LoadRecordList();
            StateHasChanged();
        }

        public void RowBoundRecords(RowDataBoundEventArgs<Record> args)
        {
            // Only records of BrutschrankType whose eighth label text equals "Medium 2" exactly
            // (the comparison is case-sensitive) get the Medium2RowClass style.
            if (args.Data.RecordType == RecordType.BrutschrankType && args.Data.RecordLabelText8 == "Medium 2")
            {
                args.Row.AddClass(new string[] { "Medium2RowClass" });
            }
        }
    }
}
