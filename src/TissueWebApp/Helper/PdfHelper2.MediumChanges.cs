/*
 * Works out medium-change timings for PDF output from medium-change forms. Each form's change date
 * is read from its data points, tagged "Medium 1" or "Medium 2", and compared with an operation
 * date. fillSpecialForms loads a record's forms and appends the parsed dates to the shared
 * MW1DateList and MW2DateList, so it must run before getMWData. getMWData reads those lists
 * through the day-count helpers and shows a -1 result as "-". geMWUseByDate works on its own from
 * fdFormsTrans and OpDatum and returns a dd.MM.yyyy string. The count helpers re-sort the shared
 * lists in place before they index them.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Helper
{
    public partial class PdfHelper2
    {
        /// <summary>
        /// Returns the earliest Medium 2 date plus MW2Cardinal days whenever a Medium 2 date
        /// exists. Otherwise it returns the earliest Medium 1 date plus spanMW days, or an empty
        /// string when there is no Medium 1 date and the span reaches spanMW. Example: an earliest
        /// Medium 2 change three days before OpDatum yields a date three days after OpDatum.
        /// </summary>
        public string geMWUseByDate(int formtype)         // MWUseByDate
        {
            List<KeyValuePair<string, DateTime>> medienwechselFormsAll = new List<KeyValuePair<string, DateTime>>();
            List<KeyValuePair<string, DateTime>> medienwechselFormsMW1 = new List<KeyValuePair<string, DateTime>>();
            List<KeyValuePair<string, DateTime>> medienwechselFormsMW2 = new List<KeyValuePair<string, DateTime>>();
            KeyValuePair<string, DateTime> medienwechselFormsMW1_first = new KeyValuePair<string, DateTime>();
            KeyValuePair<string, DateTime> medienwechselFormsMW2_first = new KeyValuePair<string, DateTime>();
            string strMWDate = "";
            string strMedium = "";
            string UseByDate = "";
            // Only forms of the requested type are read; the creation-date order is later replaced
            // by sorting on medium name and then on date.
            List<FormDatum> forms = fdFormsTrans.Where(o => o.FormType == formtype).ToList();
            forms = forms.OrderBy(o => o.DateCreated).ToList();
            DateTime rslt = new DateTime();
            bool isTryParse;
            // spanMW is both the threshold for the Medium 1 span to OpDatum and the number of days
            // added to the earliest Medium 1 date; MW2Cardinal is the number of days added to the
            // earliest Medium 2 date.
            int spanMW = 28;
            int MW2Cardinal = 6;
            bool isMW1SectionComplete = false;
            bool isMW2SectionComplete = false;
            int SpanInDaysMW1 = -1;
            int SpanInDaysMW2 = -1;

            foreach (FormDatum fd in forms)
            {
                strMWDate = GetDataPointData(fd, "doc/panels/DatumDesMedienwechsels");
                strMedium = GetDataPointData(fd, "doc/panels/Medium");
                // Forms whose change date does not parse with the current culture are dropped; the
                // medium text is kept as written, so only the exact strings "Medium 1" and "Medium
                // 2" are used below.
                isTryParse = DateTime.TryParse(strMWDate, out rslt);
                if (isTryParse)
                {
                    medienwechselFormsAll.Add(new KeyValuePair<string, DateTime>(strMedium, rslt));
                }
            }
            medienwechselFormsAll = medienwechselFormsAll.OrderBy(o => o.Key).ToList();

            foreach (KeyValuePair<string, DateTime> res in medienwechselFormsAll)
            {
                if (res.Key == "Medium 1")
                {
                    medienwechselFormsMW1.Add(new KeyValuePair<string, DateTime>(res.Key, res.Value));

                }
                if (res.Key == "Medium 2")
                {
                    medienwechselFormsMW2.Add(new KeyValuePair<string, DateTime>(res.Key, res.Value));
                }
            }
            // Ascending order puts each medium's earliest change at index 0.
            medienwechselFormsMW1 = medienwechselFormsMW1.OrderBy(o => o.Value).ToList();
            medienwechselFormsMW2 = medienwechselFormsMW2.OrderBy(o => o.Value).ToList();
            if (medienwechselFormsMW1.Count > 0)
            {
                medienwechselFormsMW1_first = medienwechselFormsMW1[0];
                isMW1SectionComplete = true;
            }

            if (medienwechselFormsMW2.Count > 0)
            {
                medienwechselFormsMW2_first = medienwechselFormsMW2[0];
                isMW2SectionComplete = true;
            }
            // Without a Medium 1 date the first entry stays default, so the span is measured from
            // DateTime.MinValue. Example: an earliest Medium 1 change 40 days before OpDatum gives
            // 40, which reaches spanMW and takes the first branch.
            SpanInDaysMW1 = (OpDatum - medienwechselFormsMW1_first.Value).Days;
            if (SpanInDaysMW1 >= spanMW)
            {
                // With a Medium 2 date both inner branches give the same result, the earliest
                // Medium 2 date plus MW2Cardinal days, whatever SpanInDaysMW2 is.
                if (isMW2SectionComplete)
                {
                    SpanInDaysMW2 = ((OpDatum - medienwechselFormsMW2_first.Value).Days);
                    if (SpanInDaysMW2 > MW2Cardinal)
                    {
                        DateTime fakeMW2StartDate = medienwechselFormsMW2_first.Value.AddDays(MW2Cardinal);
                        return fakeMW2StartDate.ToString("dd.MM.yyyy");
                    }
                    else
                    {
                        DateTime fakeMW2StartDate = medienwechselFormsMW2_first.Value.AddDays(MW2Cardinal);
                        return fakeMW2StartDate.ToString("dd.MM.yyyy");
                    }
                }
                else
                {

                    DateTime fakeMW1StartDate = medienwechselFormsMW1_first.Value.AddDays(spanMW);
                    // UseByDate is set only when a Medium 1 date was found; otherwise it stays
                    // empty and is returned as is.
                    if (isMW1SectionComplete)
                    {
                        UseByDate = fakeMW1StartDate.ToString("dd.MM.yyyy");
                    }

                }
            }
            else
            {
                // Below spanMW the Medium 2 date still wins when present; otherwise the earliest
                // Medium 1 date plus spanMW is returned.
                DateTime fakeMW1StartDate = medienwechselFormsMW1_first.Value.AddDays(spanMW);
                if (isMW2SectionComplete)
                {
                    DateTime fakeMW2StartDate = medienwechselFormsMW2_first.Value.AddDays(MW2Cardinal);
                    return fakeMW2StartDate.ToString("dd.MM.yyyy");
                }
                else
                {
                    return fakeMW1StartDate.ToString("dd.MM.yyyy");
                }

            }

            // Reached only when the Medium 1 span reaches spanMW and there is no Medium 2 date.
            return UseByDate;
        }

        /// <summary>
        /// Counts days inclusively from the earliest Medium 1 change to OpTerminTPProtocol.
        /// Example: nine days apart gives 9 + 1 = 10. The result is -1 when there is no operation
        /// date or no Medium 1 date. Medium 2 dates only decide whether letztesMW is set.
        /// </summary>
        private int getMWKulturdauerGesamt()  // MWUsageDurationTotal
        {
            int spanInDays = -1;
            DateTime? nullableOpDatumTime = OpTerminTPProtocol;
            try
            {
                if (nullableOpDatumTime.HasValue)
                {
                    // Sorting MW1 ascending and MW2 descending makes index 0 the earliest Medium 1
                    // and the latest Medium 2 date.
                    MW1DateList = MW1DateList.OrderBy(o => o.Date).ToList();
                    MW2DateList = MW2DateList.OrderByDescending(o => o.Date).ToList();

                    if (MW1DateList.Count != 0 && MW2DateList.Count != 0)
                    {
                        TimeSpan actualTimeSpanGap = OpTerminTPProtocol - MW1DateList[0];
                        // letztesMW gets the latest Medium 2 date in default ToString format, only
                        // when both lists have entries.
                        letztesMW = MW2DateList[0].ToString();
                        spanInDays = actualTimeSpanGap.Days + 1;
                    }
                    else if (MW1DateList.Count != 0 && MW2DateList.Count == 0)
                    {
                        TimeSpan actualTimeSpanGap = OpTerminTPProtocol - MW1DateList[0];
                        spanInDays = actualTimeSpanGap.Days + 1;
                    }
                }
            }
            catch (Exception)
            {

            }

            // A swallowed exception leaves spanInDays at whatever it held, -1 unless already
            // assigned.
            return spanInDays;
        }
        /// <summary>
        /// Whole days from the earliest Medium 2 change to OpTerminTPProtocol, with no +1. Example:
        /// five days apart gives 5. It stays -1 unless both lists have entries and there is an
        /// operation date.
        /// </summary>
        private int getMWKulturdauerLetzte()
        {
            int spanInDays = -1;
            DateTime? nullableOpDatumTime = OpTerminTPProtocol;
            try
            {
                if (nullableOpDatumTime.HasValue)
                {
                    MW2DateList = MW2DateList.OrderByDescending(o => o.Date).ToList();
                    // After the descending sort the last index holds the earliest Medium 2 date.
                    int earliestMW2Index = MW2DateList.Count - 1;

                    if (MW1DateList.Count != 0 && MW2DateList.Count != 0)
                    {
                        TimeSpan lastTimeSpanGap = OpTerminTPProtocol - MW2DateList[earliestMW2Index];
                        spanInDays = lastTimeSpanGap.Days;
                    }
                    else if (MW2DateList.Count == 0)
                    {
                        spanInDays = -1;
                    }
                }
            }
            catch (Exception)
            {

            }

            return spanInDays;
        }

        /// <summary>
        /// Whole days from the earliest Medium 1 to the latest Medium 2 date, independent of the
        /// operation date; also sets letztesMW. The result is -1 when either list is empty.
        /// </summary>
        private int _getMWKulturdauerGesamt()  // MWUsageDurationTotal
        {
            int spanInDays = -1;
            try
            {
                MW1DateList = MW1DateList.OrderBy(o => o.Date).ToList();
                MW2DateList = MW2DateList.OrderByDescending(o => o.Date).ToList();

                if (MW1DateList.Count != 0 && MW2DateList.Count != 0)
                {
                    TimeSpan lastTimeSpanGap = MW2DateList[0] - MW1DateList[0];
                    letztesMW = MW2DateList[0].ToString();
                    spanInDays = lastTimeSpanGap.Days;
                }

            }
            catch (Exception)
            {

            }

            return spanInDays;
        }
        /// <summary>
        /// Whole days from the latest Medium 1 to the latest Medium 2 date, negative when the
        /// Medium 1 change is later. MW1DateList is left in descending order;
        /// getMWKulturdauerGesamt re-sorts it before reading index 0.
        /// </summary>
        private int _getMWKulturdauerLetzte()
        {
            int spanInDays = -1;
            try
            {
                MW1DateList = MW1DateList.OrderByDescending(o => o.Date).ToList();
                MW2DateList = MW2DateList.OrderByDescending(o => o.Date).ToList();

                if (MW1DateList.Count != 0 && MW2DateList.Count != 0)
                {
                    spanInDays = (MW2DateList[0] - MW1DateList[0]).Days;
                }

            }
            catch (Exception)
            {

            }

            return spanInDays;
        }

        /// <summary>
        /// Parses with the current culture; unparseable or empty strings are ignored, and parsed
        /// dates are appended, duplicates included.
        /// </summary>
        private void fillMW1Dates(string dat)
        {
            bool isTryParse;
            DateTime rsltDate = new DateTime();
            isTryParse = DateTime.TryParse(dat, out rsltDate);
            if (isTryParse)
            {
                MW1DateList.Add(rsltDate);
            }
        }

        private void fillMW2Dates(string dat)
        {
            bool isTryParse;
            DateTime rsltDate = new DateTime();
            isTryParse = DateTime.TryParse(dat, out rsltDate);
            if (isTryParse)
            {
                MW2DateList.Add(rsltDate);
            }
        }

        /// <summary>
        /// Both counts are always computed, so the letztesMW side effect of getMWKulturdauerGesamt
        /// happens whichever value the flag selects.
        /// </summary>
        public string getMWData(bool MWKulturdauerGesamt)
        {
            string currentString = "";
            string KulturdauerGesamt = "";
            string KulturdauerLetzte = "";
            int KulturdauerGesamtInt = getMWKulturdauerGesamt();
            int KulturdauerLetzteInt = getMWKulturdauerLetzte();
            // Only -1 and lower become "-"; a span of 0 shows as "0".
            KulturdauerGesamt = KulturdauerGesamtInt > -1 ? KulturdauerGesamtInt.ToString() : "-";
            KulturdauerLetzte = KulturdauerLetzteInt > -1 ? KulturdauerLetzteInt.ToString() : "-";


            if (MWKulturdauerGesamt)
            {
                currentString = KulturdauerGesamt;
            }
            else
            {
                currentString = KulturdauerLetzte;
            }



            return currentString;
        }

        /// <summary>
        /// Inclusive window from startDate to five days later, time of day included. Example: a
        /// start at 08:00 on day 1 accepts 08:00 on day 6 but not 08:01.
        /// </summary>
        private static bool isInvestigationwithinRange(DateTime startDate, DateTime enteredDate)
        {

            var formDateplus5 = startDate.AddDays(5);

            var isCompareWithinRange = enteredDate >= startDate && enteredDate <= formDateplus5;

            return isCompareWithinRange;
        }


        /// <summary>
        /// Loads the record's forms of types 21, 10, 12, 11 and 13, keeps only those with JSON data
        /// and orders them by creation date. Only the type 21 forms feed the Medium 1 and Medium 2
        /// date lists here; the other four lists are just stored.
        /// </summary>
        public void fillSpecialForms(long recNr)
        {
            FormsManagement dm = new FormsManagement(_accessor);
            string strMW1 = "";
            string strMW2 = "";
            medienwechselForms = dm.GetFormsPerType(recNr, 21);
            medienwechselForms = medienwechselForms.Where(o => o.FormDataJson != null).OrderBy(o => o.DateCreated).ToList(); //check on form data in all forms
            SL1Forms = dm.GetFormsPerType(recNr, 10);
            SL1Forms = SL1Forms.Where(o => o.FormDataJson != null).OrderBy(o => o.DateCreated).ToList();
            SL2Forms = dm.GetFormsPerType(recNr, 12);
            SL2Forms = SL2Forms.Where(o => o.FormDataJson != null).OrderBy(o => o.DateCreated).ToList();
            Endo1Forms = dm.GetFormsPerType(recNr, 11);
            Endo1Forms = Endo1Forms.Where(o => o.FormDataJson != null).OrderBy(o => o.DateCreated).ToList();
            Endo2Forms = dm.GetFormsPerType(recNr, 13);
            Endo2Forms = Endo2Forms.Where(o => o.FormDataJson != null).OrderBy(o => o.DateCreated).ToList();

            // Dates are appended to the lists without clearing them first; repeated dates do not
            // change the earliest or latest values the count helpers read.
            foreach (var fd in medienwechselForms)
            {
                var strMedium = GetDataPointData(fd, "doc/panels/Medium");
                if (strMedium=="Medium 1")
                {
                    strMW1 = GetDataPointData(fd, "doc/panels/DatumDesMedienwechsels");
                    fillMW1Dates(strMW1);
                }
                if (strMedium == "Medium 2")
                {
                    strMW2 = GetDataPointData(fd, "doc/panels/DatumDesMedienwechsels");
                    fillMW2Dates(strMW2);
                }
            }
        }


        /// <summary>
        /// Fractional days from mw1date to OPTermin, negative when OPTermin is earlier. The result
        /// is -1 when either string fails to parse. Example: midnight to noon nine days later gives
        /// 9.5.
        /// </summary>
        protected double getKulturdauerGesamt(string mw1date, string OPTermin)
        {
            double days = -1;
            bool isTryParse;
            DateTime rslt1 = new DateTime();
            DateTime rslt2 = new DateTime();
            isTryParse = DateTime.TryParse(mw1date, out rslt1);
            bool isTryParse2;
            isTryParse2 = DateTime.TryParse(OPTermin, out rslt2);
            if (isTryParse && isTryParse2)
            {
                days = (rslt2 - rslt1).TotalDays;

            }
            return days;
        }
    }
}
