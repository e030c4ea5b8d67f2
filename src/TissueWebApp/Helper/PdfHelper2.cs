using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Drawing;
using System.IO;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Syncfusion.Pdf.Graphics;
using System.Xml.Linq;
using System.Data;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper
{
    public partial class PdfHelper2
    {
        //This function prints the Virology-Order form as a PDF. 
        public async Task<MemoryStream> printVirologyOrderPDF()
        {
            // Builds the virology order PDF for the current record. Returns null, with no document
            // built, when no virology form (FormType 20) with non-empty FormDataJson is found.
            // Otherwise returns a stream positioned at 0 that the caller must dispose.
            RecordManagement recordManagement = new RecordManagement(_accessor);
            Record record;
            // Only RecordType 1 is used directly. Any other type falls back to its associated
            // record, and without an AssociatedRecordGuid there is nothing to print.
            if(dataRecord.RecordType == RecordType.SpenderType)
            {
                record = dataRecord;
            }
            else
            {
                if (dataRecord.AssociatedRecordGuid != null)
                    record = recordManagement.GetRecord((Guid)dataRecord.AssociatedRecordGuid);
                else
                    record = null;
            }
            FormDatum formVirology = null;
            if(record != null)
            {
                FormsManagement formManagement = new FormsManagement(_accessor);
                var Forms = formManagement.GetFormsForRecord(record.RecordNumber);
                // If several forms of type 20 exist, only the first one returned is printed.
                formVirology = Forms.Where(f => f.FormType == 20).FirstOrDefault();
            }
                
            if (formVirology == null)
                return null;
            // An empty or null JSON payload is treated like a missing form, so the caller gets
            // null and not an empty PDF.
            if (formVirology.FormDataJson == null || formVirology.FormDataJson == "")
                return null;

            //Initialize the document
            PdfDocument pdfDocument = new PdfDocument();

            // Reused for every date parse below and reset by each TryParse, so it only reflects
            // the most recent field.
            bool withDate = false;

            //Add a page to the document
            PdfPage page1 = pdfDocument.Pages.Add();

            //Create PDF graphics for the page
            PdfGraphics graphics = page1.Graphics;

            //Set the font
            PdfFont font = new PdfStandardFont(PdfFontFamily.Helvetica, 10, PdfFontStyle.Bold);
            PdfFont fonts = new PdfStandardFont(PdfFontFamily.Helvetica, 10, PdfFontStyle.Regular);

            //Create a new PDF grid
            PdfGrid grid = new PdfGrid();

            //Set the wwwRootFolderPath  
            var wwwRootFolderPath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot");
            //To add image logo  
            var imagesFolderPath = Path.Combine(wwwRootFolderPath, "images") + Path.DirectorySeparatorChar;   //the last separator is a must

            // Also reused as the TryParse output further down, so after the sample sections it no
            // longer holds the print time.
            DateTime testdatetime = DateTime.Now;
            string addressee = "";
            graphics.DrawString("Ausgedruckt unterliegt das Dokument nicht dem Änderungsdienst", font, PdfBrushes.Red, new Syncfusion.Drawing.PointF(100, 7));
            //Load the header image
            MemoryStream mem = new MemoryStream();
            MemoryStream memSeparator = new MemoryStream();
            // The image files are resolved under wwwroot/images relative to the process working
            // directory. A missing file throws FileNotFoundException and aborts the whole PDF.
            using (FileStream fs = new FileStream(imagesFolderPath + "ALVOLIX_aeskulap_Virology.png", FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(mem);
                fs.Close();
                // Rewinds the buffer so PdfBitmap reads the image from its first byte; without
                // this the stream is at its end.
                mem.Seek(0, SeekOrigin.Begin);
            }
            using (FileStream fs = new FileStream(imagesFolderPath + "separator_Virology_Header.png", FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(memSeparator);
                fs.Close();
                memSeparator.Seek(0, SeekOrigin.Begin);
            }
            PdfBitmap image = new PdfBitmap(mem);
            // memSeparator is read again by image2 below, so this stream must stay open until the
            // document is saved.
            PdfBitmap imageSeparator = new PdfBitmap(memSeparator);
            //Set the add to location width and height as the column width and row height
            grid.Columns.Add(3);
            PdfGridRow row = grid.Rows.Add();
            row.Cells[0].Value = "";       //If we had an image we would add it here instead
            row.Cells[1].Value = "\r\nInstitut für Virologie\r\nBeispielklinikum\r\nGebäude 1, 12345 Musterstadt\r\nTelefon: 10000        Fax: 10001\r\nBefundanfragen:  Tel.:10002";
            row.Cells[2].Value = "";

            //Remove the row borders
            grid.Rows[0].Cells[0].Style.BackgroundImage = image;
            // The logo is drawn as the cell background, so the value stays empty to keep text from
            // covering it.
            grid.Rows[0].Cells[0].Value = "";
            grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;
            //Remove the row borders
            grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Transparent;
            grid.Rows[0].Cells[1].Style.CellPadding = new Syncfusion.Pdf.PdfPaddings(3f, 3f, 3f, 3f);

            //Set the line height in the row
            row.Height = 70;

            //Arrange the grid
            grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 25));

            //Add the text to identify which workgroup is sending the order
            graphics.DrawString("Einsender", fonts, PdfBrushes.Black, new Syncfusion.Drawing.PointF(85, 120));
            graphics.DrawString("Spenderidentifikation - Chiffre", fonts, PdfBrushes.Black, new Syncfusion.Drawing.PointF(312, 120));

            //Create a new PDF grid
            grid = new PdfGrid();

            //Set the add to location width and height as the column width and row height
            grid.Columns.Add(2);
            row = grid.Rows.Add();
            row.Cells[0].Value = " ";       //If we had an image we would add it here instead
            row.Cells[1].Value = " ";

            //Remove the row borders
            grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;
            //Remove the row borders
            grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Transparent;

            //Arrange the grid
            grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 145));

            //Create a new PDF grid
            grid = new PdfGrid();

            //Set the add to location width and height as the column width and row height
            grid.Columns.Add(2);
            row = grid.Rows.Add();
            // This grid is drawn at the same origin (10, 145) as the previous one, so the two
            // overlap. The whitespace values only give the row height and width for the sender and
            // donor boxes.
            row.Cells[0].Value = "        \r\n                              ";       //If we had an image we would add it here instead
            row.Cells[1].Value = "\r\n\r\n                      ";

            //Remove the row borders
            grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;

            // Fixed at 110 points so the boxes reach down to the signature line drawn at y 263.
            row.Height = 110;
            //Arrange the grid
            grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 145));

            grid = new PdfGrid();

            //Set the add to location width and height as the column width and row height
            grid.Columns.Add(2);
            row = grid.Rows.Add();
            row.Cells[0].Value = "       ";       //If we had an image we would add it here instead
            row.Cells[1].Value = "       ";

            //Remove the row borders
            grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;
            //Remove the row borders
            grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Transparent;
            row.Height = 30;

            // A second bitmap from the same separator stream, drawn directly between the sender
            // and donor columns at x 229.
            PdfBitmap image2 = new PdfBitmap(memSeparator);

            float width = (page1.Size.Width);
            float width2 = (image2.Width);
            graphics.DrawImage(image2, 229, 124);

            //Arrange the grid
            grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 153));

            // Without a TypeRecordId the donor box stays blank. The draw call with an empty string
            // changes nothing visible.
            if(record.TypeRecordId == null)
            {
                graphics.DrawString("", font, PdfBrushes.Red, new Syncfusion.Drawing.PointF(287, 173));
            }
            else
            {
                // The donor code is drawn inside the right box, level with "Hornhautbank" at y
                // 173.
                graphics.DrawString(record.TypeRecordId, font, PdfBrushes.Black, new Syncfusion.Drawing.PointF(356, 173));
            }
            //Add necessary instructions for the person receiving this 
            graphics.DrawString("Hornhautbank", font, PdfBrushes.Black, new Syncfusion.Drawing.PointF(76, 173));
            graphics.DrawString("                               ________________________\r\n                                            Unterschrift\r",
                fonts, PdfBrushes.Black, new Syncfusion.Drawing.PointF(235, 263));

            graphics.DrawString("Untersuchungsmaterial", font, PdfBrushes.Black, new Syncfusion.Drawing.PointF(10, 350));

            MemoryStream memBG = new MemoryStream();
            using (FileStream fs = new FileStream(imagesFolderPath + "checkboxBG.png", FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(memBG);
                fs.Close();
                memBG.Seek(0, SeekOrigin.Begin);
            }
            PdfBitmap imageBG = new PdfBitmap(memBG);



            //Create a new PDF grid
            grid = new PdfGrid();

            //Set the add to location width and height as the column width and row height
            grid.Columns.Add(4);
            row = grid.Rows.Add();

            string check = GetDataPointData(formVirology, "/doc/panels/UntersuchungsmaterialSerum");
            // A form with status 0 is treated as having no entered data. Only a red notice is
            // printed, and the sample and test sections are skipped, though the footer and
            // signature are still drawn.
            if (formVirology.FormStatus == (int)EnrollmentStatus.New)
            {
                graphics.DrawString("Es konnten keine Daten für das Virologieformular gefunden werden.", fonts, PdfBrushes.Red, new Syncfusion.Drawing.PointF(10, 400));
            }
            else
            {
                // Each marker value compares by exact string. "n.v." leaves Serum unticked, and
                // any other value, including an empty one, ticks it. Only "prämortem" or
                // "postmortem" ticks the timing boxes, so an unexpected value ticks Serum with no
                // timing.
                if (check == "n.v.")
                    row.Cells[0].Value = "    \r\n\r\n           Serum";
                else
                    row.Cells[0].Value = "    \r\n\r\n    X      Serum";

                if (check == "prämortem")
                    row.Cells[1].Value = "    \r\n\r\n    X      prämortem";
                else
                    row.Cells[1].Value = "    \r\n\r\n           prämortem";

                if (check == "postmortem")
                    row.Cells[2].Value = "    \r\n\r\n    X      postmortem";
                else
                    row.Cells[2].Value = "    \r\n\r\n           postmortem";

                addressee = GetDataPointData(formVirology, "/doc/panels/EntnahmedatumSerum");

                // Parsing uses the server's current culture. A value it cannot read is printed
                // unchanged, and a parsed value is reformatted, e.g. 2024-03-05 becomes
                // 05/03/2024. The "/" is replaced by the culture's date separator.
                withDate = DateTime.TryParse(addressee, out testdatetime);
                if (withDate)
                {
                    addressee = testdatetime.ToString("dd/MM/yyyy");
                }

                string ueberDateTimeText = "";

                // The collection time comes from a form of type 22 on the same record and is
                // shared by both the serum and the EDTA rows. The path has no leading slash,
                // unlike the other paths.
                FormDatum anamneseForm = extractSpecificFormForRecord(22, formVirology.Record);
                if (anamneseForm != null)
                {
                    ueberDateTimeText = GetDataPointData(anamneseForm, "doc/panels/Uhrzeit");
                    // Appended even when empty, which only adds a trailing space.
                    addressee += " " + ueberDateTimeText;

                }
                row.Cells[3].Value = "\r\n\r\nEntnahmedatum/-uhrzeit: " + addressee;

                //Remove the row borders
                grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;
                //Remove the row borders
                grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[2].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[3].Style.Borders.All = PdfPens.Transparent;

                grid.Rows[0].Cells[0].Style.BackgroundImage = imageBG;
                grid.Rows[0].Cells[1].Style.BackgroundImage = imageBG;
                grid.Rows[0].Cells[2].Style.BackgroundImage = imageBG;

                //Set the line height in the row
                row.Height = 40;

                //Arrange the grid
                grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 350));

                //create a new grid
                grid = new PdfGrid();

                //Set the add to location width and height as the column width and row height
                grid.Columns.Add(4);
                row = grid.Rows.Add();
                check = GetDataPointData(formVirology, "/doc/panels/UntersuchungsmaterialEDTA");
                if (check == "n.v.")
                    row.Cells[0].Value = "    \r\n\r\n           EDTA-Blut";
                else
                    row.Cells[0].Value = "    \r\n\r\n    X      EDTA-Blut";


                if (check == "prämortem")
                    row.Cells[1].Value = "    \r\n\r\n    X      prämortem";
                else
                    row.Cells[1].Value = "    \r\n\r\n           prämortem";


                if (check == "postmortem")
                    row.Cells[2].Value = "    \r\n\r\n    X      postmortem";
                else
                    row.Cells[2].Value = "    \r\n\r\n           postmortem";

                addressee = GetDataPointData(formVirology, "/doc/panels/EntnahmedatumEDTA");
                withDate = DateTime.TryParse(addressee, out testdatetime);
                if (withDate)
                {
                    addressee = testdatetime.ToString("dd/MM/yyyy");
                }
                // The EDTA row uses the time taken for serum and never looks up its own time.
                if (ueberDateTimeText != "")
                {
                    addressee += " " + ueberDateTimeText;
                }
                row.Cells[3].Value = "\r\n\r\nEntnahmedatum/-uhrzeit: " + addressee;

                //Remove the row borders
                grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;
                //Remove the row borders
                grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[2].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[3].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[0].Style.BackgroundImage = imageBG;
                grid.Rows[0].Cells[1].Style.BackgroundImage = imageBG;
                grid.Rows[0].Cells[2].Style.BackgroundImage = imageBG;

                //Set the line height in the row
                row.Height = 40;

                //Arrange the grid
                grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 380));

                graphics.DrawString("Untersuchungsanforderung:", font, PdfBrushes.Black, new Syncfusion.Drawing.PointF(10, 430));
                //Create a new PDF grid
                grid = new PdfGrid();

                //Set the add to location width and height as the column width and row height
                grid.Columns.Add(4);
                row = grid.Rows.Add();
                row.Cells[0].Value = " Antikörpernachweis";
                row.Cells[1].Value = " Genomnachweis (PCR)";
                row.Cells[2].Value = " ";
                row.Cells[3].Value = " ";
                row.Cells[0].Style.TextBrush = PdfBrushes.Black;

                //Remove the row borders
                grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Transparent;
                //Remove the row borders
                grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[2].Style.Borders.All = PdfPens.Transparent;
                grid.Rows[0].Cells[3].Style.Borders.All = PdfPens.Transparent;

                //Arrange the grid
                grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 460));

                //create a new grid
                grid = new PdfGrid();

                //Load background image of the serum header cell
                MemoryStream mem1 = new MemoryStream();
                using (FileStream fs = new FileStream(imagesFolderPath + "Serum_BG2.png", FileMode.Open, FileAccess.Read))
                {
                    fs.CopyTo(mem1);
                    fs.Close();
                    mem1.Seek(0, SeekOrigin.Begin);
                }
                PdfBitmap image1 = new PdfBitmap(mem1);

                //Load background image of the edta-blut header cell
                MemoryStream memEdta = new MemoryStream();
                using (FileStream fs = new FileStream(imagesFolderPath + "EDTA-Blut_BG2.png", FileMode.Open, FileAccess.Read))
                {
                    fs.CopyTo(memEdta);
                    fs.Close();
                    memEdta.Seek(0, SeekOrigin.Begin);
                }
                PdfBitmap imageEdta = new PdfBitmap(memEdta);

                //Set the add to location width and height as the column width and row height
                grid.Columns.Add(4);
                row = grid.Rows.Add();
                check = GetDataPointData(formVirology, "/doc/panels/UntersuchungsanforderungSerum");
                // Any of these four values counts as "not requested". Every other value ticks only
                // the first line of the block, the HIV test, while the HBV and HCV lines are never
                // ticked.
                if (check == "" || check == "n.v." || check == "Nein" || check == "-")
                    row.Cells[0].Value = "\r\n        HIV-Ig/g24Ag-Suchtest\r\n        HBV (HBsAg- und Anti-Hbc)\r\n        HCV-Antikörper"; //If we had an image we would add it here instead
                else
                    row.Cells[0].Value = "\r\n    x   HIV-Ig/g24Ag-Suchtest\r\n        HBV (HBsAg- und Anti-Hbc)\r\n        HCV-Antikörper"; //If we had an image we would add it here instead

                check = GetDataPointData(formVirology, "/doc/panels/UntersuchungsanforderungEdta");
                if (check == "" || check == "n.v." || check == "Nein" || check == "-")
                    row.Cells[1].Value = "\r\n        HIV-1/-2-RNA-PCR\r\n        HBV-DNA-PCR\r\n        HCV-RNA-PCR"; //If we had an image we would add it here instead
                else
                    row.Cells[1].Value = "\r\n    x   HIV-1/-2-RNA-PCR\r\n        HBV-DNA-PCR\r\n        HCV-RNA-PCR"; //If we had an image we would add it here instead
                row.Cells[2].Style.CellPadding = new Syncfusion.Pdf.PdfPaddings(5f, 5f, 5f, 5f);
                check = GetDataPointData(formVirology, "/doc/panels/SonstigeUntersuchungen");
                row.Cells[2].Value = " Sonstiges:\r\n" + check;
                // "format" is a shared member, so these settings persist into later uses of the
                // same instance.
                format.Alignment = PdfTextAlignment.Left;
                format.LineAlignment = PdfVerticalAlignment.Top;
                format.WordWrap = PdfWordWrapType.WordOnly;

                PdfFont justificationFont = new PdfStandardFont(PdfFontFamily.Helvetica, 9);
           
                // This is measured at 9 pt, but the cell draws in the grid's default font, so the
                // height is only an estimate.
                SizeF strSize = justificationFont.MeasureString(row.Cells[2].Value.ToString());

                row.Cells[2].Style.StringFormat = format;
                // Both height assignments are overridden by the fixed 52 points below. Long
                // "Sonstiges" text wraps within that height and is not grown to fit.
                row.Height = row.Cells[2].Height;
                row.Height = strSize.Height;
                row.Cells[3].Value = " "; //If we had an image we would add it here instead
                row.Cells[0].Style.TextBrush = PdfBrushes.Black;

                //Remove the row borders
                grid.Rows[0].Cells[0].Style.Borders.All = PdfPens.Black;
                //Remove the row borders
                grid.Rows[0].Cells[1].Style.Borders.All = PdfPens.Black;
                grid.Rows[0].Cells[2].Style.Borders.All = PdfPens.Black;
                grid.Rows[0].Cells[3].Style.Borders.All = PdfPens.Transparent;

                grid.Rows[0].Cells[0].Style.CellPadding = new Syncfusion.Pdf.PdfPaddings(3f, 3f, 3f, 3f);
                grid.Rows[0].Cells[1].Style.CellPadding = new Syncfusion.Pdf.PdfPaddings(3f, 3f, 3f, 3f);
                grid.Rows[0].Cells[2].Style.CellPadding = new Syncfusion.Pdf.PdfPaddings(3f, 3f, 3f, 3f);
                // These background images carry the printed Serum and EDTA headers for each
                // request box.
                grid.Rows[0].Cells[0].Style.BackgroundImage = image1;
                grid.Rows[0].Cells[1].Style.BackgroundImage = imageEdta;
                //Set the line height in the row
                row.Height = 52;

                //Arrange the grid
                grid.Draw(page1, new Syncfusion.Drawing.PointF(10, 480));
            }

            testdatetime = DateTime.Now;
            // The footer shows the month and year of printing, and its month name follows the
            // server culture.
            addressee = testdatetime.ToString("MMMM/yyyy");

            //Add the last text to ID the month and year of the form
            fonts = new PdfStandardFont(PdfFontFamily.Helvetica, 8, PdfFontStyle.Bold);
            // The smaller bold font replaces "fonts", so the signature line below is also drawn at
            // 8 pt bold.
            graphics.DrawString("Stand: " + addressee, fonts, PdfBrushes.DarkGray, new Syncfusion.Drawing.PointF(10, 740));

            addressee = testdatetime.ToString("dd/MM/yyyy");

            //Add the necessary instructions for whoever receives this form. 
            graphics.DrawString("                               ________________________________________\r\n                                            Unterschrift(Hornhautbank)\r\n",
                fonts, PdfBrushes.Black, new Syncfusion.Drawing.PointF(235, 663));

            //Save the document into stream.
            MemoryStream stream = new MemoryStream();
            // Only the stream is returned. pdfDocument is never closed here, and the image buffers
            // stay referenced until collection.
            pdfDocument.Save(stream);
            //Set the position as '0'.
            stream.Position = 0;
            return stream;
        }
    }
}
