/*
 * Signs form versions, revokes signatures and runs a follow-up rule after signing. SignForm hashes
 * the JSON of the newest form version and moves the form to status 3 through FormsManagement,
 * which yields a new version. Only after that does it store the signature against the new
 * version's FormVersionGuid and run SignaturePostProcessing. RevokeSignature marks a signature as
 * revoked and sets the form back to status 2 or 1, depending on the version before the newest.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    public class SignatureManager : TissueManagementBaseClass
    {
        FormsManagement fm;


        public SignatureManager(IHttpContextAccessor accessor) : base(accessor)
        {
            fm = new FormsManagement(accessor);
        }

        public void SignForm(Guid formInstanceGuid, string signatureReason, string signerName)
        {
            FormDatum mostRecentForm = fm.GetForm(formInstanceGuid, false).First();
            var signature = new FormSignature();

            signature.SignatureReason = signatureReason;
            // The hash covers the form JSON as it was before the status change below.
            // Convert.ToHexString gives uppercase hex, so the 32 hash bytes become 64 characters.
            byte[] signatureHash = SHA256.HashData(Encoding.UTF8.GetBytes(mostRecentForm.FormDataJson));
            signature.SignatureHash = Convert.ToHexString(signatureHash);
            signature.SignationHashVersion = 1;
            signature.SignerName = signerName;
            signature.UserId = GetCurrentUser();




            FormDatum updatedForm = fm.UpdateFormStatus(formInstanceGuid, 3, true);
            signature.FormVersionGuid = updatedForm.FormVersionGuid;

            //add and save signature after form is saved since it needs the form's formversionguid
            thisdbContext.FormSignatures.Add(signature);
            thisdbContext.SaveChanges();

            //perform required signature post processing
            SignaturePostProcessing(signature, updatedForm, updatedForm.FormDataJson, updatedForm.Record);
        }



        public FormDatum RevokeSignature(long SignatureId, Guid selectedFormInstanceGuid)
        {
            FormDatum updatedForm = new FormDatum();
            // Index [1] takes the version just before the newest: with versions 1 to 5 it picks
            // version 4. With fewer than two versions this throws.
            FormDatum currentForm = thisdbContext.FormData.Where(o => o.FormInstanceGuid == selectedFormInstanceGuid).OrderByDescending(o => o.FormVersionId).ToList()[1];

            int currentFormStatus = currentForm.FormStatus;

            //Update signature
            FormSignature toUpdate = thisdbContext.FormSignatures.Where(s => s.FormSignatureId == SignatureId).First();
            toUpdate.SignatureRevoked = true;
            thisdbContext.SaveChanges();

            //signature before revoke status
            updatedForm = new FormDatum();
            // Status 2 is kept if the earlier version had it. Any other status, including 3,
            // becomes 1.
            if (currentFormStatus == 2)
            {
                updatedForm = fm.UpdateFormStatus(selectedFormInstanceGuid, 2, true);
            }
            else
            {
                updatedForm = fm.UpdateFormStatus(selectedFormInstanceGuid, 1, true);
            }
            return updatedForm;
        }



        protected void SignaturePostProcessing(FormSignature fs, FormDatum fd, string formDataString, long recordNumber)
        {
            if ((fd.FormType == 5) && (fd.SignaturesPresent >= 1))
            {
                if (formDataString != null)
                {
                    string json = formDataString.ToString();
                    // Wrapping the JSON in a doc property gives the XML a single root element,
                    // which is why the path below starts at /doc.
                    XmlDocument doc = JsonConvert.DeserializeXmlNode("{\"doc\":" + json + "}");
                    string xpath_einverstanden = "/doc/panels/"+ "Einverständnis";
                    if (doc.SelectSingleNode(xpath_einverstanden).InnerText == "0")
                    {
                        // If the panel's text is 0, the record with this number is set to status
                        // 16 and saved at once.
                        thisdbContext.Records.Where(r => r.RecordNumber == recordNumber).First().RecordStatus = 16;
                        thisdbContext.SaveChanges();
                    }
                }
            }
        }


        public List<FormSignature> GetSignatures(Guid formVersionGuid)
        {
            return thisdbContext.FormSignatures.Where(fs => fs.FormVersionGuid == formVersionGuid).ToList();
        }

    }
}
