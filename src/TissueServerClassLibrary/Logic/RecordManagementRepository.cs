/*
 * Creates records with their initial form rows, stores new versions of form data, copies values
 * from form data into record columns, and changes record status. Form data is append-only:
 * UpdateForm adds a row with the next Version for the same FormInstanceGuid instead of editing the
 * old one. CreateNewRecord saves the record, adds a version-0 form per selected membership, saves
 * again, then passes the registration form through UpdateForm and UpdateRecordLabel.
 * CloseAndAdvanced builds on both to create two graft records from a donor. Every step uses the
 * inherited _dbContext and most save at once, so a failure midway keeps earlier saves.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Xml;
using Models = PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic
{
    public class RecordManagementRepository : GenericLogicClass
    {


        /// <summary>
        /// Set by the overload with an associated record to the registration form version that its
        /// UpdateForm call stored.
        /// </summary>
        FormDatum? currentExtractionDataForm { get; set; } = null;
        public RecordManagementRepository(IDbContextFactory<CorneaBankDb1Context> dbContextFactory, ILogger logger) : base(dbContextFactory, logger)
        {
        }



        /// <summary>
        /// Saves a new record of the given type, then adds a New, version-0 form for every
        /// membership active for new records with FormMinOccurance 1. The type must have such a
        /// membership marked as registration form; otherwise forRegistration stays null and the
        /// call below throws after the record is already saved.
        /// </summary>
        public Models.Record CreateNewRecord(Guid recordTypeGuid, string enrollmentFormData, int? recordTypeId = null)
        {
            // First throws when no type matches; a non-null recordTypeId narrows the guid match.
            // Include loads the memberships the loop walks.
            var recordTypeConfig = _dbContext.RecordTypes.Where(rt => rt.RecordTypeGuid == recordTypeGuid && (recordTypeId == null || rt.RecordTypeId == recordTypeId)).Include(i => i.RecordFormMemberships).First();

            var newRecord = new Models.Record
            {
                RecordStatus = 1,
                CreatedBy = 1,
                LastModifiedBy = 1,
                DateCreated = DateTime.Now,
                DateLastModified = DateTime.Now,
                RecordLabel = "no label",
                RecordType = recordTypeConfig.RecordTypeId,
            };


            var guid = Guid.NewGuid();
            newRecord.RecordUniqueIdentifier = guid;

            _dbContext.Records.Add(newRecord);
            // The form rows read newRecord.RecordNumber, which this code never sets, so the record
            // is saved before they are built.
            _dbContext.SaveChanges();

            FormDatum forRegistration = null;
            RecordFormMembership membershipForRegistration = null;
            foreach (var PF in recordTypeConfig.RecordFormMemberships)
            {
                if (PF.MappingActiveForNewRecord == true && PF.FormMinOccurance == 1)
                {
                    FormDatum fd = new FormDatum();

                    fd.FormType = PF.FormTypeId;
                    fd.FormInstanceGuid = Guid.NewGuid();
                    fd.FormVersionGuid = Guid.NewGuid();
                    fd.Version = 0;
                    fd.FormStatus = (int)EnrollmentStatus.New;
                    fd.ModifiedBy = 1;
                    fd.FormOrder = PF.FormOrder;
                    fd.DateLastModified = DateTime.Now;
                    fd.CreatedBy = 1;
                    fd.DateCreated = DateTime.Now;
                    fd.Record = newRecord.RecordNumber;
                    _dbContext.FormData.Add(fd);
                    // If several selected memberships are registration forms, the last one
                    // enumerated is used.
                    if (PF.IsRecordRegistrationForm)
                    {
                        forRegistration = fd;
                        membershipForRegistration = PF;
                    }
                }
            }

            // UpdateForm looks the form up through a database query, which does not see rows only
            // added to the context, so they are saved here first.
            _dbContext.SaveChanges();
            // The registration form gets a version-1 row with status Saved and the enrollment
            // JSON; its version-0 row stays New with no data.
            UpdateForm(forRegistration.FormInstanceGuid, (int)EnrollmentStatus.Saved, enrollmentFormData);
            // determine recordLabel from Form Record
            UpdateRecordLabel(membershipForRegistration.DataExtraction, enrollmentFormData, newRecord.RecordNumber, forRegistration.FormType);

            return newRecord;

        }

        /// <summary>
        /// Same flow as the overload above, but links the record to associatedRecord and selects
        /// every membership active for new records, whatever its FormMinOccurance.
        /// </summary>
        public Models.Record CreateNewRecord(Guid recordTypeGuid, string enrollmentFormData, Guid associatedRecord, int? recordTypeId = null)
        {

            var recordTypeConfig = _dbContext.RecordTypes.Where(rt => rt.RecordTypeGuid == recordTypeGuid && (recordTypeId == null || rt.RecordTypeId == recordTypeId)).Include(i => i.RecordFormMemberships).First();

            var newRecord = new Models.Record
            {
                RecordStatus = 1,
                CreatedBy = 1,
                LastModifiedBy = 1,
                DateCreated = DateTime.Now,
                DateLastModified = DateTime.Now,
                RecordLabel = "no label",
                RecordType = recordTypeConfig.RecordTypeId,
            };


            // For record type id 4 the label is the associated record's two label texts joined by
            // a comma, e.g. "A" and "B" give "A, B"; with no such record it stays "no label".
            if (recordTypeConfig.RecordTypeId == 4)
            {
                var dgRecord = _dbContext.Records.Where(rP => rP.RecordUniqueIdentifier == associatedRecord).FirstOrDefault();

                if (dgRecord != null)
                {
                    newRecord.RecordLabel = dgRecord.RecordLabel + ", " + dgRecord.RecordLabelText2;
                }
            }



            var guid = Guid.NewGuid();
            newRecord.RecordUniqueIdentifier = guid;
            newRecord.AssociatedRecordGuid = (Guid?)associatedRecord;

            _dbContext.Records.Add(newRecord);
            _dbContext.SaveChanges();

            FormDatum forRegistration = null;
            RecordFormMembership membershipForRegistration = null;
            foreach (var PF in recordTypeConfig.RecordFormMemberships)
            {
                if (PF.MappingActiveForNewRecord == true)
                {
                    FormDatum fd = new FormDatum();

                    fd.FormType = PF.FormTypeId;
                    fd.FormInstanceGuid = Guid.NewGuid();
                    fd.FormVersionGuid = Guid.NewGuid();
                    fd.Version = 0;
                    fd.FormStatus = (int)EnrollmentStatus.New;
                    fd.ModifiedBy = 1;
                    fd.DateLastModified = DateTime.Now;
                    fd.CreatedBy = 1;
                    fd.DateCreated = DateTime.Now;
                    fd.Record = newRecord.RecordNumber;
                    fd.FormOrder = PF.FormOrder;
                    _dbContext.FormData.Add(fd);
                    if (PF.IsRecordRegistrationForm)
                    {
                        forRegistration = fd;
                        membershipForRegistration = PF;
                    }
                }
            }

            _dbContext.SaveChanges();
            this.currentExtractionDataForm = UpdateForm(forRegistration.FormInstanceGuid, (int)EnrollmentStatus.Saved, enrollmentFormData);
            // determine recordLabel from Form Record
            UpdateRecordLabel(membershipForRegistration.DataExtraction, enrollmentFormData, newRecord.RecordNumber, forRegistration.FormType);

            return newRecord;

        }



        /// <summary>
        /// Stores a new version of a form instance instead of changing it: the row with the highest
        /// Version is copied with the new status and data, a new FormVersionGuid and Version plus
        /// one. E.g. a form with versions 0 and 1 gets a version-2 row and the older rows remain.
        /// First throws if no row has this FormInstanceGuid.
        /// </summary>
        public FormDatum UpdateForm(Guid formInstanceGuid, int newStatus, string formData)
        {
            var activeForm = _dbContext.FormData.Where(f => f.FormInstanceGuid == formInstanceGuid).OrderByDescending(f => f.Version).First();
            FormDatum newForm = new FormDatum();
            newForm.FormType = activeForm.FormType;
            newForm.FormInstanceGuid = activeForm.FormInstanceGuid;
            newForm.FormVersionGuid = Guid.NewGuid();
            newForm.Version = activeForm.Version + 1;
            newForm.FormStatus = newStatus;
            newForm.ModifiedBy = 1;
            newForm.DateLastModified = DateTime.Now;
            newForm.CreatedBy = 1;
            newForm.DateCreated = DateTime.Now;
            newForm.Record = activeForm.Record;
            newForm.FormOrder = activeForm.FormOrder;
            newForm.FormOrderSubIndex = activeForm.FormOrderSubIndex;
            newForm.FormLabel = activeForm.FormLabel;
            newForm.FormDataJson = formData;
            _dbContext.FormData.Add(newForm);
            _dbContext.SaveChanges();

            return newForm;
        }

        /// <summary>
        /// Writes values from form data into record columns. config is XML whose
        /// ColumnMapping/Column elements hold a column Name and an XPath into the form data; a null
        /// config or empty form data does nothing, and columns without an XPath element are
        /// skipped.
        /// </summary>
        public void UpdateRecordLabel(string config, string formDataJson, long RecordId, int formtype)
        {
            if (config == null)
                return;
            if (formDataJson == null || formDataJson == "")
                return;
            var formTypeRecord = _dbContext.FormTypes.Where(o => o.FormTypeId == formtype).First();

            XmlDocument form_format_data = new XmlDocument();
            // The form type's description is parsed as XML and passed to the helper as the form's
            // format; LoadXml throws if it is not XML.
            form_format_data.LoadXml(formTypeRecord.FormTypeDescription);

            // Wrapping the JSON in a "doc" property gives the XML a single root element, so
            // mapping XPaths address the data beneath doc.
            XmlDocument form_model_data = JsonConvert.DeserializeXmlNode("{\"doc\":" + formDataJson + "}");
            XmlDocument configDD = new XmlDocument();
            configDD.LoadXml(config);
            // The helper reads this context, static per thread, so it must be set before the loop.
            CustomGridHelper._dbContext = _dbContext;
            foreach (XmlNode cMapping in configDD.SelectNodes("ColumnMapping/Column"))
            {
                string columnName = "";
                string xpath = null;
                string formModelvalue = "";
                string calculatedValue = "";
                columnName = cMapping.SelectSingleNode("Name").InnerText;



                if (cMapping.SelectSingleNode("XPath") != null)
                {
                    xpath = cMapping.SelectSingleNode("XPath").InnerText;
                    // For a name containing CalculatedColumn no value is read, so the column is
                    // set to an empty string.
                    if (columnName.IndexOf("CalculatedColumn") <= -1)
                    {

                        var modelValue = form_model_data.SelectSingleNode(xpath);
                        // A mapping whose XPath finds nothing leaves that column unchanged.
                        if (modelValue == null)
                            continue;
                        formModelvalue = modelValue.InnerText;


                        calculatedValue = CustomGridHelper.extractStaticValueFromDataDocument(form_model_data, form_format_data, xpath, formModelvalue);
                    }
                    // The column name is placed in the SQL text from the config; value and record
                    // number are passed as parameters {0} and {1}, a null value as an empty
                    // string.
                    string updateScript = "Update Records set " + columnName + "={0} WHERE RecordNumber={1}";

                    _dbContext.Database.ExecuteSqlRaw(updateScript, calculatedValue ?? "", RecordId);
                }
            }

        }



        /// <summary>
        /// Adds one New form of the given type to an existing record, taking its order from the
        /// membership of the record's type. First throws if the record, form type or membership is
        /// missing.
        /// </summary>
        public Models.Record AddOptionalFormToRecord(Guid RecordGuid, int FormTypeId)
        {
            var record = _dbContext.Records.Where(r => r.RecordUniqueIdentifier == RecordGuid).First();
            var formType = _dbContext.FormTypes.Where(ft => ft.FormTypeId == FormTypeId).First();
            var rfm = _dbContext.RecordFormMemberships.Where(rfm => rfm.RecordTypeId == record.RecordType && rfm.FormTypeId == FormTypeId).First();

            FormDatum fd = new FormDatum();

            fd.FormType = formType.FormTypeId;
            fd.FormInstanceGuid = Guid.NewGuid();
            fd.FormVersionGuid = Guid.NewGuid();
            // Starts at version 1, unlike the version-0 rows CreateNewRecord adds.
            fd.Version = 1;
            fd.FormStatus = (int)EnrollmentStatus.New;
            fd.ModifiedBy = 1;
            fd.DateLastModified = DateTime.Now;
            fd.CreatedBy = 1;
            fd.DateCreated = DateTime.Now;
            fd.FormOrder = rfm.FormOrder;
            fd.Record = record.RecordNumber;
            _dbContext.FormData.Add(fd);

            _dbContext.SaveChanges();
            return record;

        }


        /// <summary>
        /// Sets the record's status to 2 and saves; First throws if no record has this number.
        /// </summary>
        public Models.Record AbortRecord(long recordNumber)
        {
            var record = _dbContext.Records.Where(r => r.RecordNumber == recordNumber).First();

            record.RecordStatus = 2; // aborted

            _dbContext.SaveChanges();

            return record;
        }
        /// <summary>
        /// Only the status is changed, and a failed save is passed on to the caller.
        /// </summary>
        public Models.Record CloseAndAdvancedMatching(Guid recordGuid, RecordCloseAndAdvanceOptions options)
        {
            var record = _dbContext.Records.Where(r => r.RecordUniqueIdentifier == recordGuid).First();

            record.RecordStatus = options.recordStatus;
            _dbContext.SaveChanges();

            return record;
        }
        public Models.Record CloseAndAdvanced(Guid recordGuid, RecordCloseAndAdvanceOptions options)
        {
            var record = _dbContext.Records.Where(r => r.RecordUniqueIdentifier == recordGuid).First();

            // Only donor records are changed; any other type is returned without a status change
            // or save.
            if (record.RecordType == RecordType.SpenderType)
            {
                // The donor identifier is the configured prefix followed by RecordNumber padded to
                // four digits, e.g. record 37 gives the prefix plus "0037"; from 10000 on all
                // digits are kept.
                string donorIdentifier = _dbContext.SettingsSystems.Where(s => s.ConfigKey == "SECUniqueDonationNumberInternalStartingDigits").First().ConfigValue + record.RecordNumber.ToString("D4");
                // Status is saved before the graft records exist, so a later failure, which
                // is passed on, leaves a closed donor with some or none of its grafts.
                record.RecordStatus = options.recordStatus;
                _dbContext.SaveChanges();

                // des graft record anlegen
                Models.Record desGraft = CreateNewRecord(new Guid("3671B3AE-46F7-49E8-80F1-48ECB2FBBBD8"), "{\"panels\":[{\"PanelName\":\"TransplantatInfo\",\"Eye\":\"1\",\"ID\":\"" + donorIdentifier + "R\"}]}", recordGuid);

                // Like the graft above, which gets Eye 1 and the identifier plus R, this one gets
                // Eye 2 and the identifier plus L; both are linked to the donor by recordGuid.
                Models.Record desGraftLeft = CreateNewRecord(new Guid("3671B3AE-46F7-49E8-80F1-48ECB2FBBBD8"), "{\"panels\":[{\"PanelName\":\"TransplantatInfo\",\"Eye\":\"2\",\"ID\":\"" + donorIdentifier + "L\"}]}", recordGuid);

                // The donor's latest form type 22 row, if any, is copied into each graft's form
                // type 22 as a new version with status 2; without one the grafts keep only their
                // registration data.
                FormDatum? donationAndExtractionRegistrationForm = _dbContext.FormData.Where(f => f.Record == record.RecordNumber && f.FormType == 22).OrderByDescending(f => f.Version).FirstOrDefault();

                if (donationAndExtractionRegistrationForm != null)
                {
                    var data = donationAndExtractionRegistrationForm.FormDataJson;

                    // First throws unless the graft's record type created a form type 22 row for
                    // it.
                    FormDatum desGraftData = _dbContext.FormData.Where(r => r.Record == desGraft.RecordNumber && r.FormType == 22).First();

                    UpdateForm(desGraftData.FormInstanceGuid, 2, data);

                    FormDatum desGraftLeftData = _dbContext.FormData.Where(r => r.Record == desGraftLeft.RecordNumber && r.FormType == 22).First();

                    UpdateForm(desGraftLeftData.FormInstanceGuid, 2, data);

                }
            }

            return record;
        }



    }

    /// <summary>
    /// recordStatus is the value both close methods write to the record's RecordStatus.
    /// </summary>
    public class RecordCloseAndAdvanceOptions
    {
        public int recordStatus { get; set; }
        public Guid NextRecordType { get; set; }
    }
}
