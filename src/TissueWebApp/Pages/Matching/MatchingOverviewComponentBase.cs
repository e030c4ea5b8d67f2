/*
 * Holds the state for a matching overview page: four Syncfusion grids over recipient, OP,
 * transplantat and allocated matching rows, with their toolbar and search settings. It also keeps
 * the full transplantat record list, grouped panel data lists and the last clicked record of three
 * kinds. Every field starts with a non-null value, so markup can bind to it before any data is
 * loaded.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Kanban;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Reflection.Metadata.Ecma335;
using System.Runtime;
using System.Runtime.Loader;
using System.Security.AccessControl;
using System.Security.Claims;
using System.Web;
using TissueServerAuditingClassLibrary.Logic;
using TissueServerClassLibrary.V2.Data.Logic;
using static System.Formats.Asn1.AsnWriter;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Matching
{
    public partial class MatchingOverviewComponentBase : ComponentBase
    {

        /// <summary>
        /// Starts as an empty list rather than null, so enumeration before loading yields nothing
        /// instead of throwing.
        /// </summary>
        protected List<Record> AllRecordsOfTransplantatsIncludingLUAndFremd { get; set; } = new List<Record>();

        public bool showAllocButton { get; set; } = true;

        public List<DDLMatchingStatus> lMatchingStatus { get; set; } = new List<DDLMatchingStatus>();

        /// <summary>
        /// Each grid starts as a fresh, unattached instance. Its type argument is the row type it
        /// shows: the matched grid holds AllocatedMatchingRecordObject rows, the others hold Record
        /// rows.
        /// </summary>
        protected SfGrid<Record> sfgridRecipientRecords { get; set; } = new SfGrid<Record>();
        protected SfGrid<Record> sfgridOPRecords { get; set; } = new SfGrid<Record>();
        protected SfGrid<AllocatedMatchingRecordObject> sfgridMatchedRecords { get; set; } = new SfGrid<AllocatedMatchingRecordObject>();
        protected SfGrid<Record> sfgridTransplantatRecords { get; set; } = new SfGrid<Record>();
        /// <summary>
        /// In Syncfusion grids, the "Search" toolbar item adds the built-in search box. Each grid
        /// has its own array, so one grid's toolbar can change without affecting the others.
        /// </summary>
        public string[] RecipientToolbarItems = new string[] { "Search" };
        public string[] OPToolbarItems = new string[] { "Search" };

        public string[] TransplantatToolbarItems = new string[] { "Search" };

        public string[] AllocatedRecordToolbarItems = new string[] { "Search" };

        /// <summary>
        /// These are property names as strings. Renaming a property on the row type would not cause
        /// a compile error, but search would stop finding that column.
        /// </summary>
        public string[] InitSearchOp = new string[] { "RecordLabel", "DateCreated", "RecordLabelText5" };

        public string[] InitSearchTrans = new string[] { "RecordLabel", "DateCreated" };

        /// <summary>
        /// These names must match properties of the allocated matching row type rather than Record.
        /// </summary>
        public string[] InitSearchMatching = new string[] { "OPRecordLabel", "TransplantatRecordLabel" };

        /// <summary>
        /// Each entry pairs an outer string key with an inner key/value string pair. The type is a
        /// list, not a dictionary, so duplicate keys are allowed and order is kept.
        /// </summary>
        private List<KeyValuePair<string, KeyValuePair<string, string>>> lkvpPanelData = new List<KeyValuePair<string, KeyValuePair<string, string>>>();

        /// <summary>
        /// Each inner list is one group of entries in the same shape as the flat list above.
        /// </summary>
        public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpPanelDataGrouped = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>();
        public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpRecipientPanelDataGrouped = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>();
        public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpTransplantatPanelDataGrouped = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>();
        public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpSpenderPanelDataGrouped = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>();
        public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpTransplantatMedienwechselPanelDataGrouped = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>();
        public List<List<KeyValuePair<string, KeyValuePair<string, string>>>> lkvpOPPanelDataGrouped = new List<List<KeyValuePair<string, KeyValuePair<string, string>>>>();
        /// <summary>
        /// These start as empty Record instances rather than null, so reading their members before
        /// any click does not throw.
        /// </summary>
        private Record clickedOPRecord { get; set; } = new Record();
        private Record clickedRecipientRecord { get; set; } = new Record();
        private Record clickedTransplantatRecord { get; set; } = new Record();

        /// <summary>
        /// Starts at 8 and is protected and settable, so derived code can change it.
        /// </summary>
        protected int formTypeForQuery { get; set; } = 8;

        protected DataInputValidation validation { get; set; } = new DataInputValidation();

        /// <summary>
        /// A list of long/int pairs rather than a dictionary, so a key may appear more than once.
        /// </summary>
        protected List<KeyValuePair<long, int>> initalRecordStatusValuesUnmatched { get; set; } = new List<KeyValuePair<long, int>>();

    }
}
