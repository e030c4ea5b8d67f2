/*
 * Writes grouped key/value rows to per-panel CSV files in a fresh folder, zips that folder and
 * returns the zip's bytes in an ExportDownload. exportDataToCSV drives the flow: getFolderName and
 * getZipFileName derive names from the local clock, each group goes to a file named by its panel
 * key, a header is written only when that file does not yet exist, and one value row is then
 * appended. zipFiles stores the zip path in exportZIPfilename, which exportDataToCSV reads
 * afterwards, so zipFiles must run first.
 */
using System.IO;
using System.IO.Compression;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using System;
using System.Collections.Generic;
using CsvHelper;
using CsvHelper.Configuration;
using System.Globalization;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Services
{
    /// <summary>
    /// State carried between calls is the export root from the constructor and the zip path set by
    /// zipFiles.
    /// </summary>
    public class CSVService : ICSVService
    {
        public string ExportPath { get; set; } = string.Empty;
        private string _csvFolderLocation { get; set; } = string.Empty;
        private string exportZIPfilename { get; set; } = string.Empty;

        public CSVService()
        {

        }
        /// <summary>
        /// zipFiles joins this folder to a file name by plain concatenation, so it must end with a
        /// directory separator; an empty string falls back to the fixed folder.
        /// </summary>
        public CSVService(string csvFolderLocation)
        {
            _csvFolderLocation = csvFolderLocation;
        }
        private string getCSVExportFolder()
        {
            string exportfolder2 = @"C:\Setup\HHBExport\";
            // A folder given to the constructor is used instead of the fixed one.
            return _csvFolderLocation != string.Empty ? _csvFolderLocation : exportfolder2;
        }
        /// <summary>
        /// Creates dir only when absent; any exception is caught and ignored, so the caller carries
        /// on as if the folder exists.
        /// </summary>
        private void createFolder(string dir)
        {
            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);

                }
            }
            catch (Exception)
            {
            }
        }
        private string getFolderName()
        {
            var dateStr = string.Empty;
            var dateTime = DateTime.Now.ToString();
            // The folder name comes from the culture-dependent DateTime.ToString(). Slashes become
            // underscores and colons are dropped so the result is usable as a directory name; the
            // Guid keeps two exports of the same second apart.
            dateStr = $"{(dateTime + "_" + Guid.NewGuid().ToString("N") + "_HHB-Export").Replace("/", "_").Replace(":", "")}";

            return dateStr;
        }
        /// <summary>
        /// Writes the header row from the inner key of each pair, in list order, skipping the entry
        /// keyed "PanelName" exactly as writeFieldValues does, so header and values stay in the
        /// same columns. FileMode.Create truncates any existing file. Exceptions are caught and
        /// dropped.
        /// </summary>
        private void writeHeaderFields(string completepath, List<KeyValuePair<string, KeyValuePair<string, string>>> lkvpPanelData)
        {
            FileStream fileStream = null; ;
            try
            {
                using (fileStream = new FileStream(completepath, FileMode.Create))
                {
                    var streamWriter = new StreamWriter(fileStream);
                    // CsvHelper takes its delimiter from the culture's list separator, which for
                    // de-DE is a semicolon.
                    var config = new CsvConfiguration(CultureInfo.GetCultureInfo("de-DE"));
                    var csvHelper = new CsvHelper.CsvWriter(streamWriter, config, false);
                    string headerFieldName = string.Empty;
                    foreach (var kvpDataItem in lkvpPanelData)
                    {
                        headerFieldName = kvpDataItem.Value.Key;
                        if (headerFieldName != "PanelName")
                            csvHelper.WriteField(headerFieldName, false);
                    }
                    csvHelper.NextRecord();
                    // Neither writer is disposed, so this flush is what moves buffered text into
                    // the file; without it, closing the FileStream would lose the row.
                    streamWriter.Flush();
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Appends one record of the inner values, in the same order and with the same "PanelName"
        /// skip as the header. FileMode.Append lets several groups with the same panel key add rows
        /// to one file.
        /// </summary>
        private void writeFieldValues(string completepath, List<KeyValuePair<string, KeyValuePair<string, string>>> lkvpPanelData)
        {
            FileStream fileStream = null; ;
            try
            {
                using (fileStream = new FileStream(completepath, FileMode.Append))
                {
                    var streamWriter = new StreamWriter(fileStream);
                    var config = new CsvConfiguration(CultureInfo.GetCultureInfo("de-DE"));
                    var csvHelper = new CsvHelper.CsvWriter(streamWriter, config, false);
                    string fieldName = string.Empty, fieldValue = string.Empty; bool isNumericValue = false;
                    foreach (var kvpDataItem in lkvpPanelData)
                    {
                        fieldName = kvpDataItem.Value.Key;
                        fieldValue = kvpDataItem.Value.Value;
                        isNumericValue = false;
                        if (fieldName != "PanelName")
                        {
                            isNumericValue = isNumeric(fieldValue);
                            // The second argument is CsvHelper's shouldQuote, so values that fail
                            // every numeric parse are quoted and values that parse as numbers are
                            // written bare.
                            csvHelper.WriteField(fieldValue, isNumericValue);
                        }
                    }
                    csvHelper.NextRecord();
                    streamWriter.Flush();
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Returns true only when val fails all of Convert.ToInt32, float.Parse and decimal.Parse,
        /// which use the current culture. "12" gives false and "abc" gives true. Convert.ToInt32
        /// returns 0 for null, so a null value gives false.
        /// </summary>
        private bool isNumeric(string val)
        {
            bool isnumeric = true;
            try
            {
                var intresult = System.Convert.ToInt32(val);
                isnumeric = false;
            }
            catch (Exception) { }
            try
            {
                float singleresult = float.Parse(val);
                isnumeric = false;
            }
            catch (Exception) { }
            // decimal.Parse is tried only when both earlier parses failed.
            if (isnumeric)
            {
                try
                {
                    decimal decimalValue = decimal.Parse(val);
                    isnumeric = false;
                }
                catch(Exception) { }
            }

            return isnumeric;
        }
        /// <summary>
        /// Each inner list is one row; the outer key of its first pair names the CSV file, with no
        /// extension added. An empty inner list throws ArgumentOutOfRangeException at item[0].
        /// </summary>
        public ExportDownload exportDataToCSV(List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpPanelDataGrouped,int requestinguserId)
        {
            ExportDownload result = new ExportDownload();
            string dateStr = getFolderName();
            string csvfilename = getZipFileName();
            string completeFolder = Path.Combine(getCSVExportFolder(), dateStr) + Path.DirectorySeparatorChar;
            foreach (var item in lkvpPanelDataGrouped)
            {
                var panelName = item[0].Key;
                string completePath = completeFolder + panelName;
                // The run folder is new on each call, so the first group for a panel key writes
                // the header and later groups with the same key only append values.
                bool brecordexists = System.IO.File.Exists(completePath);
                if (!brecordexists)
                {
                    createFolder(completeFolder);
                    writeHeaderFields(completePath, item);
                }
                writeFieldValues(completePath,item);
            }
            
            // ZipFile.CreateFromDirectory throws if the zip path already exists, so the zip takes
            // the name of its run's folder before the minute-resolution name.
            zipFiles(csvfilename, completeFolder);
            byte[] bytes;
            // The whole zip is read into memory. The zip and its run folder stay on disk
            // afterwards.
            using (FileStream file = new FileStream(exportZIPfilename, FileMode.Open, System.IO.FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(file))
                {
                    bytes = reader.ReadBytes((int)file.Length);
                }
            }
            // ExportTitle gets the short minute-based name, while the file on disk carries the
            // run-folder prefix.
            result.ExportTitle = csvfilename;
            result.ExportData =bytes;
            // DateCreated is UTC, whereas the folder and zip names use local time.
            result.DateCreated = DateTime.UtcNow;
            result.CreatedBy = requestinguserId;
            result.DownloadType = 1;
            return result;

        }

        /// <summary>
        /// Builds "HHB_" plus the yyyyMMdd date digits plus the culture-dependent short time with
        /// colons removed; for example, a short time of "14:05" adds "1405" before ".zip". Two
        /// calls within the same minute produce the same name.
        /// </summary>
        private string getZipFileName()
        {
            var dateTime = DateTime.Now.ToString("yyyyMMdd").Replace("/", "");
            dateTime = dateTime.Replace(".", "");
            var currentTime = DateTime.Now.ToShortTimeString().Replace(":", "");
            return $"HHB_" + dateTime + currentTime + ".zip";
        }
        private void zipFiles(string zipfilename, string zipPath)
        {
            // Root folder + run-folder name + "_" + zip name. This puts the zip in the export
            // root, next to the folder being zipped rather than inside it.
            exportZIPfilename = getCSVExportFolder() + Path.GetFileName(Path.TrimEndingDirectorySeparator(zipPath)) + "_" + zipfilename;
            ZipFile.CreateFromDirectory(zipPath, exportZIPfilename);
        }

        private string loadFileToDB(string filename)
        {
            using (FileStream file = new FileStream(filename, FileMode.Open, System.IO.FileAccess.Read))
            {
                using (BinaryReader reader = new BinaryReader(file))
                {
                    byte[] bytes = reader.ReadBytes((int)file.Length);
                }
            }
            return "Success";
        }
    }
}
