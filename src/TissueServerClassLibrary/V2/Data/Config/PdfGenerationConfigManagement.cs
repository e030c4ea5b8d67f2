/*
 * Reads the PDF generation configuration rows for one record type that are marked as toolbar
 * items, straight from the main tissue database context.
 */
using System;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Logging;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Security.Claims;
using Microsoft.Extensions.Configuration;
using System.Net.Mime;
using System.Data;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config
{
    public class PdfGenerationConfigManagement : TissueManagementBaseClass
    {
        public PdfGenerationConfigManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public IList<PdfGeneration> GetAllPdfGenerationConfigsForRecordType(int recordType)
        {
            try
            {
                // The result is an empty list when nothing matches, but null when the query
                // throws, so callers must handle both.
                return thisdbContext.PdfGenerations.Where(p => p.RecordType == recordType && p.ToolbarItem == true).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
