/*
 * Checks one entered form field value against the edit checks configured for its form type and
 * field, and also reports stored check counts for each form of a record. ValidateDataPoint loads
 * the matching assignments and their checks, stores the assignment's form type in currentFormType,
 * and sends each check by its type number to a helper. The helpers read the check's XML
 * configuration, look up field types and selection list ids in the form type's XML description,
 * read other fields' values from the page data, and return either an error text or an empty
 * string. Every helper that needs a field type reads currentFormType, so they work only after
 * ValidateDataPoint has set it. Error texts are collected in check order and returned with one
 * overall flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.EntityFrameworkCore;
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    /// <summary>
    /// Instance state is limited to currentFormType, which ValidateDataPoint overwrites for each
    /// assignment and the private helpers read. One instance therefore works through one validation
    /// call at a time. GetFormValidationSummaryForRecord uses no instance state and can be called
    /// on its own.
    /// </summary>
    public class DataInputValidation
    {
        #region Private Fields
        /// <summary>
        /// Step used to turn inclusive decimal bounds into exclusive ones when a check's useLimit
        /// is false. A minimum of 1.5 becomes 1.51 and a maximum of 2.5 becomes 2.49, each rounded
        /// to two places after the shift so that floating point error does not leave values such as
        /// 1.5100000000000002.
        /// </summary>
        public double decimalstep { get; } = 0.01;
        /// <summary>
        /// Form type of the assignment currently being processed, loaded again for every assignment
        /// in ValidateDataPoint. getTypeOfField and the selection list lookup parse its
        /// FormTypeDescription XML. If the form type query finds no row this becomes null, and
        /// those helpers then dereference null.
        /// </summary>
        private FormType currentFormType { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Sets de-DE as the default culture for threads that have not chosen their own. Every
        /// DateTime.TryParse, double.TryParse and Int32.TryParse in this class is called without an
        /// explicit culture, so they read dates as dd.MM.yyyy and numbers with a comma as the
        /// decimal separator and a dot as the thousands separator.
        /// </summary>
        public DataInputValidation()
        {
            // Under this culture double.TryParse reads "1,5" as 1.5, and Int32.TryParse with
            // NumberStyles.Number reads "1.000" as 1000. The dd.MM.yyyy strings built by the date
            // branches below parse back under the same culture.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo("de-DE");
        }
        /// <summary>
        /// Maps a stored yes/no code to the text compared in RequiredIf and Compare checks. "1"
        /// gives "Yes" and "0" gives "No". Any other input, including null, gives an empty string,
        /// which the ordered RequiredIf operators treat as an unfilled reference field.
        /// </summary>
        public string getSelectionValue(string selection)
        {
            string selectionValue = "";
            if (selection == "1")
            {
                selectionValue = "Yes";
            }
            if (selection == "0")
            {
                selectionValue = "No";
            }
            return selectionValue;
        }
        /// <summary>
        /// Parses the whole configuration string on each call and returns the text of the first
        /// node that matches the XPath. The node must exist: SelectSingleNode returns null for a
        /// missing node, and reading InnerText then throws. InnerText unescapes entities, so a
        /// stored "&amp;lt;" comes back as "&lt;".
        /// </summary>
        public string getXMLValue(string editcheckConfig, string NodeName)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(editcheckConfig);
            var VALUE = doc.SelectSingleNode(NodeName).InnerText;
            return VALUE;
        }
        /// <summary>
        /// Finds the value of another field on the same page from the serialized page data. Each
        /// non-null entry is split on '|', the part at index 1 is taken as the control name and the
        /// part at index 2 as its value. An entry with fewer than three parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string getReferencedFieldsValue(string[] pageformdata, string referencedDataPointName, string typeofField)
        {
            string referencedFieldsValue = string.Empty;
            foreach (string s in pageformdata)
            {
                // Null entries are skipped, so a sparse array from the caller is accepted. An
                // entry that is an empty string still splits into one part and throws on the index
                // access.
                if (s != null)
                {
                    string[] formElements = s.Split('|');
                    string dataReadonlyStatus = formElements[2];
                    string dataControlName = formElements[1];


                    // The loop does not stop at a match, so if two entries carry the same control
                    // name, the later one wins.
                    if (dataControlName == referencedDataPointName)
                    {
                        referencedFieldsValue = formElements[2];
                        // For yes/no fields the raw code is replaced by "Yes" or "No", so
                        // RequiredIf and Compare conditions compare against that text rather than
                        // against "1" or "0". The type passed in must not be null; getTypeOfField
                        // returns an empty string rather than null when it finds nothing.
                        if (typeofField.ToLower() == "selectyesno")
                        {
                            referencedFieldsValue = getSelectionValue(referencedFieldsValue);
                        }
                    }
                }


            }
            // Returns an empty string when no entry matches the name. Callers treat that the same
            // way as a field left empty.
            return referencedFieldsValue;
        }
        /// <summary>
        /// Reads a value from a check's XML configuration. For a missing node it returns an empty
        /// string instead of throwing. Callers that pass the result to Convert.ToBoolean still need
        /// the node present with "true" or "false", because Convert.ToBoolean throws
        /// FormatException on an empty string.
        /// </summary>
        private string getEditCheckConfigValue(string configXML, string xpath)
        {
            string returnValue = string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(configXML);
            var findvalue = doc.SelectSingleNode(xpath);
            if (findvalue != null)
            {
                // InnerXml is returned rather than InnerText, so any markup characters in the
                // value stay entity-escaped. RequiredIf operators are compared in that escaped
                // form, for example "&lt;=".
                returnValue = findvalue.InnerXml;
            }
            return returnValue;
        }
        /// <summary>
        /// Returns the text of a named child element, such as SelectionListId, of the Prompt whose
        /// Id equals fieldname in the current form type description. It walks every Form/Page/Panel
        /// and every Panel/Prompt. If nothing matches it returns an empty string.
        /// </summary>
        private string getSelectionListValueFromCurrentFormTypeDescriptionPromptElement(string promptElement, string fieldname)
        {
            XmlDocument currentFormTypeDescription = new XmlDocument();
            currentFormTypeDescription.LoadXml(currentFormType.FormTypeDescription);
            string returnString = string.Empty;
            XmlNodeList xnList = currentFormTypeDescription.SelectNodes("Form/Page/Panel");
            foreach (XmlNode xn in xnList)
            {
                XmlDocument PanelDoc = new XmlDocument();
                // Each panel is loaded into its own document so that the relative XPath
                // "Panel/Prompt" resolves from the panel as the root element.
                PanelDoc.LoadXml(xn.OuterXml);
                XmlNodeList xnList2 = PanelDoc.SelectNodes("Panel/Prompt");
                foreach (XmlNode xn2 in xnList2)
                {
                    // Every Prompt must have an Id child element; a Prompt without one makes
                    // SelectSingleNode return null and InnerText throw.
                    var promptElementValue = xn2.SelectSingleNode("Id").InnerText;
                    if (promptElementValue == fieldname)
                    {
                        // The loops keep going after a match, so the last matching Prompt in
                        // document order supplies the value. The matching Prompt must contain the
                        // requested element, or this line throws.
                        returnString = xn2.SelectSingleNode(promptElement).InnerText;
                    }
                }

            }
            return returnString;
        }
        /// <summary>
        /// Returns the Type text of the first Prompt whose Id equals fieldname, or an empty string
        /// if the description is null or no Prompt matches. The comparisons elsewhere use
        /// lower-case literals such as "number", "decimal", "date", "text", "selection",
        /// "selectyesno" and "multiselection". RequiredIf lowercases the type before comparing, but
        /// the range and compare checks match it exactly as stored.
        /// </summary>
        private string getTypeOfField(string fieldname)
        {
            string retunValue = "";
            if (currentFormType.FormTypeDescription != null)
            {
                XmlDocument currentFormTypeDescription = new XmlDocument();
                currentFormTypeDescription.LoadXml(currentFormType.FormTypeDescription);
                XmlNodeList xnList = currentFormTypeDescription.SelectNodes("Form/Page/Panel");
                foreach (XmlNode xn in xnList)
                {
                    XmlDocument PanelDoc = new XmlDocument();
                    PanelDoc.LoadXml(xn.OuterXml);
                    XmlNodeList xnList2 = PanelDoc.SelectNodes("Panel/Prompt");
                    foreach (XmlNode xn2 in xnList2)
                    {
                        var promptElement = xn2.SelectSingleNode("Id").InnerText;
                        if (promptElement == fieldname)
                        {
                            var typeOfOrrentSelectedField = xn2.SelectSingleNode("Type").InnerText;
                            // Returning from inside both loops means the first match wins here.
                            // The selection list lookup above keeps the last match instead.
                            return typeOfOrrentSelectedField;
                        }
                    }
                }
            }
            return retunValue;
        }
        /// <summary>
        /// Evaluates a Compare check. The referenced field's value and the configured compare value
        /// are parsed by the referenced field's type, and the check's message is returned when the
        /// two parsed values are equal. Only "number" and "date" types set the parse flags, so any
        /// other type, and any value that fails to parse, yields an empty string.
        /// </summary>
        private string getCompareValdiationResult(string triggeringFieldDataPointName, string triggeringFieldDataPointValue, string referencedDataPointName, string referencedDataPointValue, string ConfigConditionValue, string errMsg)
        {
            string returnvalue = string.Empty;
            dynamic DataPoint = null;
            dynamic ConditionValue = null;
            bool _tryParceDataValue = false;
            bool _tryParceConfigConditionValue = false;
            int parceDataValue = -1;
            int parceConditionValue = -1;
            DateTime timeOnlyDataValue = new DateTime();
            DateTime timeOnlyConditionValue = new DateTime();
            // Only the referenced field's type decides how both values are parsed. The triggering
            // field's own value takes no part in the comparison.
            var referencedFieldtype = getTypeOfField(referencedDataPointName);
            var fieldType = getTypeOfField(triggeringFieldDataPointName);
            if (referencedFieldtype == "number")
            {
                // NumberStyles.Number with the current culture accepts thousands separators. For
                // example, a referenced value "1.000" and a configured value "1000" both parse to
                // 1000 and are then treated as equal.
                _tryParceDataValue = Int32.TryParse(referencedDataPointValue, System.Globalization.NumberStyles.Number, null, out parceDataValue);
                _tryParceConfigConditionValue = Int32.TryParse(ConfigConditionValue, System.Globalization.NumberStyles.Number, null, out parceConditionValue);
                DataPoint = Convert.ToInt32(parceDataValue);
                ConditionValue = Convert.ToInt32(parceConditionValue);
            }
            if (referencedFieldtype == "date")
            {
                // Both dates parse with the current culture. When ValidateDataPoint passes today's
                // date, it has already formatted it as dd.MM.yyyy so that it parses here.
                _tryParceDataValue = DateTime.TryParse(referencedDataPointValue, out timeOnlyDataValue);
                _tryParceConfigConditionValue = DateTime.TryParse(ConfigConditionValue, out timeOnlyConditionValue);
                DataPoint = Convert.ToDateTime(timeOnlyDataValue);
                referencedDataPointValue = Convert.ToDateTime(timeOnlyDataValue).ToString("dd.MM.yyyy");
                if (referencedDataPointValue == "01.01.0001")
                {
                    referencedDataPointValue = "";
                }
                ConditionValue = Convert.ToDateTime(timeOnlyConditionValue);
            }
            // Both parses must succeed before any comparison happens. A referenced field that is
            // empty or unparsable therefore never produces the message.
            if (_tryParceDataValue && _tryParceConfigConditionValue)
            {
                if (DataPoint != null && ConditionValue != null)
                {
                    // The values are compared through their string forms. A DateTime string
                    // includes the time of day, so two dates match only if both times match as
                    // well. For example, "05.03.2021" against a compare value of "05.03.2021"
                    // gives two midnight times, which are equal, so the message is returned.
                    if (DataPoint.ToString() == ConditionValue.ToString())
                    {
                        returnvalue = errMsg;
                    }
                }

            }
            return returnvalue;
        }
        /// <summary>
        /// Returns the item of the selection list with the given GUID whose value, as a string,
        /// equals the stored selection id. It returns null when the list or the item is not found.
        /// A new database context is created on each call.
        /// </summary>
        private FormSelectionListItem getSingleselectionValue(string Guid, string selectedItemId)
        {
            var _selectionList = new FormSelectionList();
            CorneaBankDb1Context aCorneaBankDb1Context = new CorneaBankDb1Context();
            // GUIDs are compared through their lower-case string forms, so the GUID text from the
            // form description matches regardless of letter case.
            _selectionList = aCorneaBankDb1Context.FormSelectionLists.Where(x => x.FormSelectionListGuid.ToString().ToLower() == Guid.ToLower()).FirstOrDefault();
            if (_selectionList != null)
            {
                // Items are loaded for the list's numeric Id and scanned in memory. The first item
                // whose value matches is returned.
                var _selctionListListItems = aCorneaBankDb1Context.FormSelectionListItems.Where(o => o.FormSelectionListId.ToString() == _selectionList.Id.ToString()).ToList();
                foreach (FormSelectionListItem _f in _selctionListListItems)
                {
                    // Compares the item value's string form with the raw stored id. A stored value
                    // "3" matches an item whose value is 3, but " 3" or "03" would not match.
                    if (_f.FormSelectionListItemValue.ToString() == selectedItemId)
                    {
                        return _f;

                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first item of the GUID's selection list whose numeric value is among the
        /// selected ids and whose text equals ConfigValueToLookFor. For example, with the selection
        /// "2,5" and a configured text equal to item 5's text, item 5 is returned. If no selected
        /// item carries that text, the method returns null.
        /// </summary>
        private FormSelectionListItem getMultiselectionValue(string Guid, string referencedFieldsValue, string ConfigValueToLookFor)
        {
            var fslilist = new List<FormSelectionListItem>();
            var _selectionList = new FormSelectionList();

            // Multiselection values are comma-separated numeric ids. Convert.ToInt32 throws on a
            // non-numeric part. Empty parts are skipped, so an empty selection string matches nothing.
            var items = referencedFieldsValue.Split(",", StringSplitOptions.RemoveEmptyEntries);
            CorneaBankDb1Context aCorneaBankDb1Context = new CorneaBankDb1Context();
            _selectionList = aCorneaBankDb1Context.FormSelectionLists.Where(x => x.FormSelectionListGuid.ToString().ToLower() == Guid.ToLower()).FirstOrDefault();

            if (_selectionList != null)
            {
                // All items of the list are loaded once, then checked against each selected id in
                // the order the ids appear in the selection string.
                fslilist = aCorneaBankDb1Context.FormSelectionListItems.Where(o => o.FormSelectionListId.ToString() == _selectionList.Id.ToString()).ToList();
                foreach (string s in items)
                {
                    int i = -1;
                    i = Convert.ToInt32(s);
                    foreach (FormSelectionListItem _f in fslilist)
                    {
                        // Both conditions must hold on the same item. An item whose text matches
                        // but that is not selected is never returned.
                        if (_f.FormSelectionListItemValue == i)
                        {
                            if (_f.FormSelectionListItemText == ConfigValueToLookFor)
                            {
                                return _f;
                            }
                        }
                    }
                }

            }
            return null;
        }
        /// <summary>
        /// Evaluates a RequiredIf check. Whether the triggering field must be filled depends on the
        /// referenced field's value compared with a configured condition value under an operator.
        /// The method returns an empty string when the check passes, otherwise the configured
        /// message, or a default German text when that message is empty.
        /// </summary>
        private string getRequiredIfValdiationResult(string triggeringFieldDataPointName, string triggeringFieldDataPointValue, string referencedDataPointName, string referencedDataPointValue, string oprator, string ConfigConditionValue, bool isExclusif, string errMsg)
        {

            string returnvalue = string.Empty;
            dynamic DataPoint = null;
            bool _tryParceDataPoint = false;
            bool _tryParceConditionValue = false;
            int parceDataPointValue = -1;
            int parceConditionValue = -1;
            double parceDoubleDataPoint = -1;
            double parceDoubleConditionValue = -1;
            DateTime timeOnlyDataPoint = new DateTime();
            DateTime timeOnlyConditionValue = new DateTime();
            // Parsing depends on the referenced field's type. The triggering field's value is only
            // tested for being empty or not.
            var fieldType = getTypeOfField(referencedDataPointName);
            // For decimal, number and date types, DataPoint receives the parsed condition value
            // only so that its runtime type, Double, Int32 or DateTime, can choose the comparison
            // branch further down. The actual comparisons use the separately parsed locals.
            if (fieldType.ToLower() == "decimal")
            {

                _tryParceDataPoint = double.TryParse(referencedDataPointValue, out parceDoubleDataPoint);
                _tryParceConditionValue = double.TryParse(ConfigConditionValue, out parceDoubleConditionValue);
                DataPoint = Convert.ToDouble(parceDoubleConditionValue);
            }

            if (fieldType.ToLower() == "number")
            {
                _tryParceDataPoint = Int32.TryParse(referencedDataPointValue, System.Globalization.NumberStyles.Number, null, out parceDataPointValue);
                _tryParceConditionValue = Int32.TryParse(ConfigConditionValue, System.Globalization.NumberStyles.Number, null, out parceConditionValue);
                DataPoint = Convert.ToInt32(parceConditionValue);
            }

            // Both dates are rewritten as dd.MM.yyyy so that "=" and "!=" compare normalized text.
            // For example, "1.2.2020" and "01.02.2020" both become "01.02.2020". A referenced date
            // that is empty or unparsable formats as "01.01.0001" and is turned back into an empty
            // string.
            if (fieldType.ToLower() == "date")
            {
                _tryParceDataPoint = DateTime.TryParse(referencedDataPointValue, out timeOnlyDataPoint);
                _tryParceConditionValue = DateTime.TryParse(ConfigConditionValue, out timeOnlyConditionValue); ;
                ConfigConditionValue = Convert.ToDateTime(timeOnlyConditionValue).ToString("dd.MM.yyyy");
                referencedDataPointValue = Convert.ToDateTime(timeOnlyDataPoint).ToString("dd.MM.yyyy");
                if (referencedDataPointValue == "01.01.0001")
                {
                    referencedDataPointValue = "";
                }
                DataPoint = Convert.ToDateTime(timeOnlyConditionValue);
            }
            // For text fields DataPoint holds a string, so none of the typed branches below apply.
            // Only "=" and "!=" compare text values directly.
            if (fieldType.ToLower() == "text")
            {
                DataPoint = ConfigConditionValue;
            }

            // For selection types the stored id is replaced by the selected item's display text,
            // so a configured condition value names an option by its text. Yes/no fields already
            // hold "Yes" or "No" from getReferencedFieldsValue, and no lookup runs for them.
            if (fieldType.ToLower() == "selection" || fieldType.ToLower() == "selectyesno" || fieldType.ToLower() == "multiselection")
            {
                var selectionListId = getSelectionListValueFromCurrentFormTypeDescriptionPromptElement("SelectionListId", referencedDataPointName);
                FormSelectionListItem selItem = null;
                // A multiselection value is replaced by the condition text itself when that option
                // is among the selected ones. Otherwise it keeps its raw id list, for example
                // "2,5", which then differs from the condition, so "=" behaves like "contains" and
                // "!=" like "does not contain".
                if (fieldType.ToLower() == "multiselection")
                {
                    selItem = getMultiselectionValue(selectionListId, referencedDataPointValue, ConfigConditionValue);
                }
                if (fieldType.ToLower() == "selection")
                {
                    selItem = getSingleselectionValue(selectionListId, referencedDataPointValue);
                }
                // When no item is found, the raw stored value remains and is compared as it is.
                if (selItem != null)
                {
                    referencedDataPointValue = selItem.FormSelectionListItemText;
                }

            }

            // The operator is read with InnerXml, which keeps XML entities escaped. So a
            // configured "<" arrives here as "&lt;" and ">" as "&gt;", and the case labels must
            // keep the escaped spelling to match.
            switch (oprator)
            {
                // For the ordered operators an empty referenced field means no requirement
                // applies, so the method returns before any parsing check can report a format
                // error.
                case "&lt;":
                    if (referencedDataPointValue == "")
                    {
                        return returnvalue;
                    }
                    break;
                case "&gt;":
                    if (referencedDataPointValue == "")
                    {
                        return returnvalue;
                    }
                    break;
                // Without isExclusif, "=" only requires a value. For example, with condition
                // "Yes": a referenced "Yes" and an empty triggering field give an error, while a
                // referenced "No" gives none.
                case "=":
                    if (referencedDataPointValue == ConfigConditionValue & triggeringFieldDataPointValue == "")
                    {
                        if (errMsg == "")
                        {
                            returnvalue = "Eingabe erforderlich, da " + referencedDataPointName + " nicht ausgefüllt";
                        }
                        else
                        {
                            returnvalue = errMsg;
                        }
                    }
                    // With isExclusif the rule also runs the other way: a filled triggering field
                    // is an error when the referenced value differs from the condition. So the
                    // field must be filled exactly when the condition holds, and left empty
                    // otherwise.
                    if (isExclusif == true && referencedDataPointValue != ConfigConditionValue && triggeringFieldDataPointValue != "")
                    {
                        if (errMsg == "")
                        {
                            returnvalue = "Eingabe erforderlich, da " + referencedDataPointName + " nicht ausgefüllt";
                        }
                        else
                        {
                            returnvalue = errMsg;
                        }
                    }
                    break;
                // Mirror of "=": the triggering field is required whenever the referenced value
                // differs from the condition. With isExclusif it must also stay empty when the
                // referenced value equals the condition.
                case "!=":
                    if (referencedDataPointValue != ConfigConditionValue & triggeringFieldDataPointValue == "")
                    {
                        if (errMsg == "")
                        {
                            returnvalue = "Eingabe erforderlich, da " + referencedDataPointName + " ungleich " + ConfigConditionValue;
                        }
                        else
                        {
                            returnvalue = errMsg;
                        }
                    }
                    if (isExclusif == true && referencedDataPointValue == ConfigConditionValue && triggeringFieldDataPointValue != "")
                    {
                        if (errMsg == "")
                        {
                            returnvalue = "Eingabe erforderlich, da " + referencedDataPointName + " nicht ausgefüllt";
                        }
                        else
                        {
                            returnvalue = errMsg;
                        }
                    }
                    break;
                case "&lt;=":
                    if (referencedDataPointValue == "")
                    {
                        return returnvalue;
                    }
                    break;
                case "&gt;=":
                    if (referencedDataPointValue == "")
                    {
                        return returnvalue;
                    }
                    break;
            }
            // Ordered operators compare the parsed referenced value with the parsed condition
            // value. For "<" with condition 10: a referenced 5 and an empty triggering field give
            // an error. With isExclusif, a referenced 15 and a filled triggering field also give
            // an error. A referenced 10 and a filled field give none.
            if (oprator == "&lt;")
            {
                // Both values must parse for the field's type. A referenced value that is
                // non-empty but unparsable, or a type that sets no parse flags, such as text or
                // selection, ends in the format message.
                if (_tryParceDataPoint && _tryParceConditionValue)
                {
                    // Chooses the Int32, Double or DateTime comparison from the runtime type of
                    // DataPoint set in the type branches above. Only one of the three branches can
                    // match for a given call.
                    var type = DataPoint.GetType();
                    if (type.Name == "Int32")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDataPointValue < parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        // The exclusive rule uses the strict opposite comparison, so a referenced
                        // value equal to the condition does not forbid a filled triggering field
                        // under "<".
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDataPointValue > parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "Double")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDoubleDataPoint < parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDoubleDataPoint > parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "DateTime")
                    {
                        if (triggeringFieldDataPointValue == "" & timeOnlyDataPoint < timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & timeOnlyDataPoint > timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                }
                else
                {
                    returnvalue = "Ungültiges Format.";
                }
            }
            // Same structure as "<" with the comparisons reversed. For condition 10, a referenced
            // 15 requires the field, and with isExclusif a referenced 5 forbids a filled field.
            // The default message text is the same one used for "<".
            if (oprator == "&gt;")
            {
                if (_tryParceDataPoint && _tryParceConditionValue)
                {
                    var type = DataPoint.GetType();
                    if (type.Name == "Int32")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDataPointValue > parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDataPointValue < parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "Double")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDoubleDataPoint > parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDoubleDataPoint < parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "DateTime")
                    {
                        if (triggeringFieldDataPointValue == "" & timeOnlyDataPoint > timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & timeOnlyDataPoint < timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                }
                else
                {
                    returnvalue = "Ungültiges Format. Keine Nummer.";
                }
            }
            // Like "<" but inclusive. The requirement applies when the referenced value is at or
            // below the condition, and with isExclusif a filled field is refused at or above it.
            if (oprator == "&lt;=")
            {
                if (_tryParceDataPoint && _tryParceConditionValue)
                {
                    var type = DataPoint.GetType();
                    if (type.Name == "Int32")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDataPointValue <= parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDataPointValue >= parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "Double")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDoubleDataPoint <= parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDoubleDataPoint >= parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "DateTime")
                    {
                        if (triggeringFieldDataPointValue == "" & timeOnlyDataPoint <= timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & timeOnlyDataPoint >= timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                }
                else
                {
                    returnvalue = "Ungültiges Format.";
                }
            }
            // Like ">" but inclusive. The requirement applies at or above the condition, and with
            // isExclusif a filled field is refused at or below it.
            if (oprator == "&gt;=")
            {
                if (_tryParceDataPoint && _tryParceConditionValue)
                {
                    var type = DataPoint.GetType();
                    if (type.Name == "Int32")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDataPointValue >= parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDataPointValue <= parceConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "Double")
                    {
                        if (triggeringFieldDataPointValue == "" & parceDoubleDataPoint >= parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & parceDoubleDataPoint <= parceDoubleConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                    if (type.Name == "DateTime")
                    {
                        if (triggeringFieldDataPointValue == "" & timeOnlyDataPoint >= timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }
                        if (isExclusif == true & triggeringFieldDataPointValue != "" & timeOnlyDataPoint <= timeOnlyConditionValue)
                        {
                            if (errMsg == "")
                            {
                                returnvalue = "Feld muß gefüllt sein, wenn Wert " + triggeringFieldDataPointName + " kleiner ist als " + referencedDataPointName + ".";
                            }
                            else
                            {
                                returnvalue = errMsg;
                            }
                        }

                    }
                }
                else
                {
                    returnvalue = "Ungültiges Format. Keine Nummer.";
                }
            }
            // An empty string here means the check passed. Any non-empty text is added to the
            // error list by ValidateDataPoint.
            return returnvalue;
        }
        /// <summary>
        /// Evaluates range checks on the triggering field's own value. checkType 3 reads
        /// Range/MinValue and Range/MaxValue, 4 reads GreaterThan/MinValue, and 5 reads
        /// LessThan/MaxValue. When useLimit is false the bounds are made exclusive. The configured
        /// message is returned when the value lies outside the bounds.
        /// </summary>
        private string getRangeLessOrGreaterConditionValue(string triggeringFieldDataPointName, string triggeringFieldDataPointValue,
            string EditCheckConfiguration, int checkType, string errMsg)
        {

            string returnvalue = string.Empty;
            dynamic DataPoint = null;
            dynamic ConditionValue = null;
            bool _tryParceDataPoint = false;
            bool _tryParceMinConditionValue = false;
            bool _tryParceMaxConditionValue = false;
            string MinConditionValue, MaxConditionValue;
            string checkTypeString = "";
            int parceDataPointValue = -1;
            int parceMinConditionValue = -1;
            int parceMaxConditionValue = -1;
            double parceDoubleDataPointValue = -1;
            double parceDoubleMinConditionValue = -1;
            double parceDoubleMaxConditionValue = -1;
            DateTime timeOnlyDataPoint = new DateTime();
            DateTime timeOnlyminConditionValue = new DateTime();
            DateTime timeOnlymaxConditionValue = new DateTime();
            // Unlike RequiredIf, the type compared here is the triggering field's own type,
            // matched exactly as stored in the form description.
            var fieldType = getTypeOfField(triggeringFieldDataPointName);
            // Turns the numeric check type into the root element name of its XML configuration.
            // Any other number leaves the name empty, and the lookups below then use paths such as
            // "/MinValue".
            switch (checkType)
            {
                case 3:
                    {
                        checkTypeString = "Range";
                        break;
                    }
                case 4:
                    {
                        checkTypeString = "GreaterThan";
                        break;
                    }
                case 5:
                    {
                        checkTypeString = "LessThan";
                        break;
                    }
                default: break;
            }
            // Both bounds are read for every check type. A bound missing from the configuration
            // comes back as an empty string and simply fails to parse, which matters only where
            // that bound is required.
            MinConditionValue = getEditCheckConfigValue(EditCheckConfiguration, checkTypeString + "/MinValue");
            MaxConditionValue = getEditCheckConfigValue(EditCheckConfiguration, checkTypeString + "/MaxValue");
            if (fieldType == "number")
            {
                // The -1 initial values never survive a parse attempt, because TryParse always
                // assigns its out parameter. A failed parse leaves 0, or DateTime.MinValue for
                // dates.
                _tryParceDataPoint = Int32.TryParse(triggeringFieldDataPointValue, System.Globalization.NumberStyles.Number, null, out parceDataPointValue);
                _tryParceMinConditionValue = Int32.TryParse(MinConditionValue, System.Globalization.NumberStyles.Number, null, out parceMinConditionValue);
                _tryParceMaxConditionValue = Int32.TryParse(MaxConditionValue, System.Globalization.NumberStyles.Number, null, out parceMaxConditionValue);

                // DataPoint and ConditionValue hold the parsed minimum and maximum only so that
                // their runtime types select the Int32, Double or DateTime branch below. The
                // comparisons use the typed locals.
                DataPoint = Convert.ToInt32(parceMinConditionValue);
                ConditionValue = Convert.ToInt32(parceMaxConditionValue);

            }
            if (fieldType == "decimal")
            {
                _tryParceDataPoint = double.TryParse(triggeringFieldDataPointValue, out parceDoubleDataPointValue);
                _tryParceMinConditionValue = double.TryParse(MinConditionValue, out parceDoubleMinConditionValue);
                DataPoint = Convert.ToDouble(parceDoubleMinConditionValue);
                _tryParceMaxConditionValue = double.TryParse(MaxConditionValue, out parceDoubleMaxConditionValue);
                ConditionValue = Convert.ToDouble(parceDoubleMaxConditionValue);
            }
            if (fieldType == "date")
            {
                _tryParceDataPoint = DateTime.TryParse(triggeringFieldDataPointValue, out timeOnlyDataPoint);
                _tryParceMinConditionValue = DateTime.TryParse(MinConditionValue, out timeOnlyminConditionValue);
                // The dates are rounded through dd.MM.yyyy text, which relies on the current
                // culture reading that pattern back. DataPoint then holds the minimum date with no
                // time part.
                MinConditionValue = Convert.ToDateTime(timeOnlyminConditionValue).ToString("dd.MM.yyyy");
                DataPoint = Convert.ToDateTime(MinConditionValue);
                if (MinConditionValue == "01.01.0001")
                {
                    MinConditionValue = "";
                }
                _tryParceMaxConditionValue = DateTime.TryParse(MaxConditionValue, out timeOnlymaxConditionValue);
                MaxConditionValue = Convert.ToDateTime(timeOnlymaxConditionValue).ToString("dd.MM.yyyy");
                ConditionValue = Convert.ToDateTime(MaxConditionValue);
                if (MaxConditionValue == "01.01.0001")
                {
                    MaxConditionValue = "";
                }
            }
            switch (checkType)
            {
                case 3:
                    {
                        // A Range check runs only when the value and both bounds parse. An empty
                        // or unparsable value therefore passes silently, and a blank field has to
                        // be caught by a type 1 check.
                        if (_tryParceDataPoint && _tryParceMinConditionValue && _tryParceMaxConditionValue)
                        {
                            // Range/useLimit must be present as "true" or "false"; an empty value
                            // makes Convert.ToBoolean throw.
                            var limitBoundary = Convert.ToBoolean(getEditCheckConfigValue(EditCheckConfiguration, "Range/useLimit"));
                            var type = DataPoint.GetType();
                            var type2 = ConditionValue.GetType();
                            if (type.Name == "DateTime" && type2.Name == "DateTime")
                            {
                                // Exclusive date bounds move one day inward. For example,
                                // 01.01.2020 to 31.12.2020 accepts 02.01.2020 through 30.12.2020.
                                // The data value keeps any time part, so a time later than
                                // midnight on the shifted maximum date falls outside the range.
                                if (limitBoundary == false)
                                {
                                    timeOnlyminConditionValue = timeOnlyminConditionValue.AddDays(1);
                                    timeOnlymaxConditionValue = timeOnlymaxConditionValue.AddDays(-1);
                                }
                                if (timeOnlyDataPoint >= timeOnlyminConditionValue & timeOnlyDataPoint <= timeOnlymaxConditionValue)
                                {
                                    returnvalue = "";
                                }
                                else
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type.Name == "Int32" && type2.Name == "Int32")
                            {
                                // Exclusive integer bounds move by one. For example, a minimum of
                                // 10 and a maximum of 20 with useLimit false accept 11 through 19,
                                // so 10 and 20 return the message.
                                if (limitBoundary == false)
                                {
                                    parceMinConditionValue = parceMinConditionValue + 1;
                                    parceMaxConditionValue = parceMaxConditionValue - 1;
                                }
                                if (parceDataPointValue < parceMinConditionValue || parceDataPointValue > parceMaxConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type.Name == "Double" && type2.Name == "Double")
                            {
                                // Exclusive decimal bounds move by decimalstep. For example, 1.5
                                // to 2.5 becomes 1.51 to 2.49, so 1.5 and 2.5 return the message
                                // while 1.51 passes.
                                if (limitBoundary == false)
                                {
                                    parceDoubleMinConditionValue = parceDoubleMinConditionValue + decimalstep;
                                    parceDoubleMinConditionValue = Math.Round(parceDoubleMinConditionValue, 2);
                                    parceDoubleMaxConditionValue = parceDoubleMaxConditionValue - decimalstep;
                                    parceDoubleMaxConditionValue = Math.Round(parceDoubleMaxConditionValue, 2);
                                }
                                if (parceDoubleDataPointValue < parceDoubleMinConditionValue || parceDoubleDataPointValue > parceDoubleMaxConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }

                        }
                        break;
                    }
                case 4:
                    {
                        // GreaterThan needs only the value and the minimum to parse; the maximum
                        // is not consulted. An empty value again passes.
                        if (_tryParceDataPoint && _tryParceMinConditionValue)
                        {
                            var limitBoundary = Convert.ToBoolean(getEditCheckConfigValue(EditCheckConfiguration, "GreaterThan/useLimit"));
                            var type = DataPoint.GetType();
                            if (type.Name == "DateTime")
                            {
                                if (limitBoundary == false)
                                {
                                    // With useLimit false the minimum date itself is refused and
                                    // the next day becomes the earliest accepted date.
                                    timeOnlyminConditionValue = timeOnlyminConditionValue.AddDays(1);
                                }
                                if (timeOnlyDataPoint >= timeOnlyminConditionValue)
                                {
                                    returnvalue = "";
                                }
                                else
                                {
                                    returnvalue = errMsg;
                                }
                            }
                            if (type.Name == "Int32")
                            {
                                if (checkTypeString == "GreaterThan")
                                {
                                    parceMaxConditionValue = parceMinConditionValue;
                                }

                                if (limitBoundary == false)
                                {
                                    parceMinConditionValue = parceMinConditionValue + 1;
                                }

                                // With a minimum of 10 and useLimit false, 10 returns the message
                                // and 11 passes. With useLimit true, 10 passes.
                                if (parceDataPointValue < parceMinConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type.Name == "Double")
                            {
                                if (limitBoundary == false)
                                {
                                    parceDoubleMinConditionValue = parceDoubleMinConditionValue + decimalstep;
                                    parceDoubleMinConditionValue = Math.Round(parceDoubleMinConditionValue, 2);
                                }
                                if (parceDoubleDataPointValue < parceDoubleMinConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }
                        }
                        break;
                    }
                case 5:
                    {
                        // useLimit is read before the parse check, so LessThan/useLimit must be
                        // present as "true" or "false" even when the field is empty. Otherwise
                        // Convert.ToBoolean throws.
                        bool limitBoundary = Convert.ToBoolean(getEditCheckConfigValue(EditCheckConfiguration, "LessThan/useLimit"));
                        if (_tryParceDataPoint && _tryParceMaxConditionValue)
                        {
                            var type2 = ConditionValue.GetType();
                            if (type2.Name == "DateTime")
                            {
                                if (limitBoundary == false)
                                {
                                    timeOnlymaxConditionValue = timeOnlymaxConditionValue.AddDays(-1);
                                }
                                // The lower bound is the LessThan/MinValue date. When that node is
                                // absent its parse fails and leaves DateTime.MinValue, so only the
                                // maximum limits the value.
                                if (timeOnlyDataPoint >= timeOnlyminConditionValue & timeOnlyDataPoint <= timeOnlymaxConditionValue)
                                {
                                    returnvalue = "";
                                }
                                else
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type2.Name == "Int32")
                            {
                                if (limitBoundary == false)
                                {
                                    parceMaxConditionValue = parceMaxConditionValue - 1;
                                }
                                if (parceDataPointValue < parceMinConditionValue || parceDataPointValue > parceMaxConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type2.Name == "Double")
                            {
                                if (limitBoundary == false)
                                {
                                    parceDoubleMaxConditionValue = parceDoubleMaxConditionValue - decimalstep;
                                    parceDoubleMaxConditionValue = Math.Round(parceDoubleMaxConditionValue, 2);
                                }
                                // The negated comparison accepts exactly the values at or below
                                // the adjusted maximum. For example, a maximum of 2.5 with
                                // useLimit false accepts up to 2.49.
                                if (!(parceDoubleDataPointValue <= parceDoubleMaxConditionValue))
                                {
                                    returnvalue = errMsg;
                                }

                            }
                        }
                        break;
                    }
                default: break;
            }
            return returnvalue;
        }
        private string _getRangeLessOrGreaterConditionValue(string triggeringFieldDataPointName, string triggeringFieldDataPointValue, string EditCheckConfiguration, int checkType, string errMsg)
        {
            string returnvalue = string.Empty;
            dynamic DataPoint = null;
            dynamic ConditionValue = null;
            bool _tryParceDataPoint = false;
            bool _tryParceMinConditionValue = false;
            bool _tryParceMaxConditionValue = false;
            String MinConditionValue, MaxConditionValue;
            int parceDataPointValue = -1;
            int parceMinConditionValue = -1;
            int parceMaxConditionValue = -1;
            double parceDoubleDataPointValue = -1;
            double parceDoubleMinConditionValue = -1;
            double parceDoubleMaxConditionValue = -1;
            DateTime timeOnlyDataPoint = new DateTime();
            DateTime timeOnlyminConditionValue = new DateTime();
            DateTime timeOnlymaxConditionValue = new DateTime();
            var fieldType = getTypeOfField(triggeringFieldDataPointName);
            bool limitBoundary = Convert.ToBoolean(getEditCheckConfigValue(EditCheckConfiguration, "Range/useLimit"));
            switch (checkType)
            {
                case 3:
                    {
                        MinConditionValue = getEditCheckConfigValue(EditCheckConfiguration, "Range/MinValue");
                        MaxConditionValue = getEditCheckConfigValue(EditCheckConfiguration, "Range/MaxValue");
                        if (fieldType == "number")
                        {
                            _tryParceDataPoint = Int32.TryParse(triggeringFieldDataPointValue, System.Globalization.NumberStyles.Number, null, out parceDataPointValue);
                            _tryParceMinConditionValue = Int32.TryParse(MinConditionValue, System.Globalization.NumberStyles.Number, null, out parceMinConditionValue);
                            _tryParceMaxConditionValue = Int32.TryParse(MaxConditionValue, System.Globalization.NumberStyles.Number, null, out parceMaxConditionValue);

                            DataPoint = Convert.ToInt32(parceMinConditionValue);
                            ConditionValue = Convert.ToInt32(parceMaxConditionValue);

                        }
                        if (fieldType == "decimal")
                        {
                            _tryParceDataPoint = double.TryParse(triggeringFieldDataPointValue, out parceDoubleDataPointValue);
                            _tryParceMinConditionValue = double.TryParse(MinConditionValue, out parceDoubleMinConditionValue);
                            _tryParceMaxConditionValue = double.TryParse(MaxConditionValue, out parceDoubleMaxConditionValue);
                            DataPoint = Convert.ToDouble(parceDoubleMinConditionValue);
                            ConditionValue = Convert.ToDouble(parceDoubleMaxConditionValue);
                        }
                        if (fieldType == "date")
                        {
                            _tryParceDataPoint = DateTime.TryParse(triggeringFieldDataPointValue, out timeOnlyDataPoint);
                            _tryParceMinConditionValue = DateTime.TryParse(MinConditionValue, out timeOnlyminConditionValue);
                            _tryParceMaxConditionValue = DateTime.TryParse(MaxConditionValue, out timeOnlymaxConditionValue);
                            MinConditionValue = Convert.ToDateTime(timeOnlyminConditionValue).ToString("dd.MM.yyyy");
                            DataPoint = Convert.ToDateTime(MinConditionValue);
                            MaxConditionValue = Convert.ToDateTime(timeOnlymaxConditionValue).ToString("dd.MM.yyyy");
                            ConditionValue = Convert.ToDateTime(MaxConditionValue);
                            if (MinConditionValue == "01.01.0001")
                            {
                                MinConditionValue = "";
                            }
                            if (MaxConditionValue == "01.01.0001")
                            {
                                MaxConditionValue = "";
                            }

                        }
                        if (_tryParceDataPoint && _tryParceMinConditionValue && _tryParceMaxConditionValue)
                        {
                            var type = DataPoint.GetType();
                            var type2 = ConditionValue.GetType();
                            if (type.Name == "DateTime" && type2.Name == "DateTime")
                            {
                                if (limitBoundary == false)
                                {
                                    timeOnlyminConditionValue = timeOnlyminConditionValue.AddDays(1);
                                    timeOnlymaxConditionValue = timeOnlymaxConditionValue.AddDays(-1);
                                }
                                if (timeOnlyDataPoint >= timeOnlyminConditionValue & timeOnlyDataPoint <= timeOnlymaxConditionValue)
                                {
                                    returnvalue = "";
                                }
                                else
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type.Name == "Int32" && type2.Name == "Int32")
                            {
                                if (limitBoundary == false)
                                {
                                    parceMinConditionValue = parceMinConditionValue + 1;
                                    parceMaxConditionValue = parceMaxConditionValue - 1;
                                }
                                if (parceDataPointValue < parceMinConditionValue || parceDataPointValue > parceMaxConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }
                            if (type.Name == "Double" && type2.Name == "Double")
                            {
                                if (limitBoundary == false)
                                {
                                    parceDoubleMinConditionValue = parceDoubleMinConditionValue + decimalstep;
                                    parceDoubleMinConditionValue = Math.Round(parceDoubleMinConditionValue, 2);
                                    parceDoubleMaxConditionValue = parceDoubleMaxConditionValue - decimalstep;
                                    parceDoubleMaxConditionValue = Math.Round(parceDoubleMaxConditionValue, 2);
                                }
                                if (parceDoubleDataPointValue < parceDoubleMinConditionValue || parceDoubleDataPointValue > parceDoubleMaxConditionValue)
                                {
                                    returnvalue = errMsg;
                                }

                            }

                        }
                        break;
                    }
                case 4:
                    {
                        limitBoundary = Convert.ToBoolean(getEditCheckConfigValue(EditCheckConfiguration, "GreaterThan/useLimit"));
                        MinConditionValue = getEditCheckConfigValue(EditCheckConfiguration, "Range/MinValue");
                        if (fieldType == "number")
                        {
                            _tryParceDataPoint = Int32.TryParse(triggeringFieldDataPointValue, System.Globalization.NumberStyles.Number, null, out parceDataPointValue);
                            _tryParceMinConditionValue = Int32.TryParse(MinConditionValue, System.Globalization.NumberStyles.Number, null, out parceMinConditionValue);
                            DataPoint = Convert.ToDouble(parceDoubleMinConditionValue);
                        }
                        if (fieldType == "decimal")
                        {
                            _tryParceDataPoint = double.TryParse(triggeringFieldDataPointValue, out parceDoubleDataPointValue);
                            _tryParceMinConditionValue = double.TryParse(MinConditionValue, out parceDoubleMinConditionValue);
                            DataPoint = Convert.ToDouble(parceDoubleMinConditionValue);
                        }
                        if (fieldType == "date")
                        {
                            _tryParceDataPoint = DateTime.TryParse(triggeringFieldDataPointValue, out timeOnlyDataPoint);
                            _tryParceMinConditionValue = DateTime.TryParse(MinConditionValue, out timeOnlyminConditionValue);
                            MinConditionValue = Convert.ToDateTime(timeOnlyminConditionValue).ToString("dd.MM.yyyy");
                            DataPoint = Convert.ToDateTime(MinConditionValue);
                            if (MinConditionValue == "01.01.0001")
                            {
                                MinConditionValue = "";
                            }

                        }
                        break;
                    }
                case 5:
                    {
                        limitBoundary = Convert.ToBoolean(getEditCheckConfigValue(EditCheckConfiguration, "LessThan/useLimit"));
                        break;
                    }
                default: break;
            }
            return returnvalue;
        }
        /// <summary>
        /// Runs every edit check assigned to one field of one form type against the entered value
        /// and returns the combined outcome. pageformdata carries the other fields on the page as
        /// '|'-separated entries and is needed only by RequiredIf and Compare checks. Result stays
        /// true unless a check sets it to false, and ErrorMessages lists the texts in the order the
        /// checks ran.
        /// </summary>
        public ValidationResult ValidateDataPoint(int FormTypeId, string DataPoint, string DataValue, string[] pageformdata)
        {
            bool returnValue = true;
            ValidationResult validationResult = new ValidationResult();
            System.Collections.ArrayList returnErrorArrayList = new System.Collections.ArrayList();   // List to hold all validation error messages  
            // The outer assignment query stays open while it is enumerated. The form type and edit
            // check queries therefore run through separate context instances, not through the one
            // being enumerated.
            var CorneaBankDb1Context = new CorneaBankDb1Context();
            var CorneaBankDb2Context = new CorneaBankDb1Context();
            var CorneaBankDb3Context = new CorneaBankDb1Context();
            // Only assignments of this type are run here. The other values named in the trailing
            // note are not handled by this method.
            int assigType = 3; // 3 = Valiadateion Edit check, 1 = Error/Fatal check
            // Assignments are selected by form type, assignment type and a field name equal to the
            // validated data point, with their edit check sets included.
            foreach (var assignment in CorneaBankDb1Context.EditCheckAssignments.Where(e => e.FormTypeId == FormTypeId && e.EditCheckAssignementType == assigType && e.FieldName == DataPoint).Include(e => e.EditCheckSet))
            {
                {
                    int ftId = assignment.FormTypeId; ;
                    currentFormType = new FormType();
                    // currentFormType is refreshed before any check of this assignment runs,
                    // because every field type and selection lookup reads it.
                    currentFormType = CorneaBankDb3Context.FormTypes.Where(o => o.FormTypeId == ftId).FirstOrDefault();
                }
                // Checks run in ascending Id order, which fixes the order of the collected
                // messages.
                var editChecks = CorneaBankDb2Context.EditChecks.Where(e => e.EditCheckSetId == assignment.EditCheckSetId).OrderBy(u => u.Id);
                foreach (var iCheck in editChecks)
                {
                    // A check in the set runs only when its name equals the data point and it
                    // belongs to the current assignment. Other checks in the same set are skipped.
                    if (iCheck.EditCheckName == DataPoint)
                    {
                        if (iCheck.EditCheckAssignmentId == assignment.EditCheckAssignmentId)
                        {
                            switch (iCheck.EditCheckType)
                            {

                                // 6 - Required
                                // 1000 - Non required - kein check erforderlich -> immer weiter
                                case (6):
                                    {
                                        // Types 6 and 1000 are accepted without any test, so they
                                        // neither add a message nor fall through to the
                                        // unknown-type error below.
                                        break;
                                    }
                                case (1000):
                                    {
                                        break;
                                    }
                                // 1 - Not blank / Required 
                                case (1):
                                    {
                                        // Both an empty string and "-1" count as not filled for
                                        // this check.
                                        if (DataValue == "" || DataValue == "-1")
                                        {
                                            returnValue = false;
                                            returnErrorArrayList.Add(iCheck.EditCheckErrorMessage);
                                        }
                                        break;
                                    }
                                // 2 - Required If
                                case (2):
                                    {
                                        // A RequiredIf check is skipped entirely when no page data
                                        // is supplied, because the referenced field's value cannot
                                        // be read.
                                        if (pageformdata != null)
                                        {
                                            //trigger element propperty
                                            var triggeringFieldDataPointName = DataPoint;
                                            var triggeringFieldDataPointValue = DataValue;
                                            //init required other element propperty
                                            var referencedDataPointName = getEditCheckConfigValue(iCheck.EditCheckConfiguration, "RequiredIf/CompareToField");
                                            // The operator keeps XML escaping, as in "&lt;=", and
                                            // is matched in that form in
                                            // getRequiredIfValdiationResult.
                                            var oprator = getEditCheckConfigValue(iCheck.EditCheckConfiguration, "RequiredIf/Operator");
                                            var conditionValue = getEditCheckConfigValue(iCheck.EditCheckConfiguration, "RequiredIf/ConditionValue");
                                            // RequiredIf/isExclusive must be present as "true" or
                                            // "false", or Convert.ToBoolean throws
                                            // FormatException.
                                            bool isExclusif = Convert.ToBoolean(getEditCheckConfigValue(iCheck.EditCheckConfiguration, "RequiredIf/isExclusive"));
                                            var referencedFieldtype = getTypeOfField(referencedDataPointName);
                                            // The referenced field's type is looked up first so
                                            // that a yes/no value is converted to "Yes" or "No"
                                            // before comparison.
                                            var referencedDataPointValue = getReferencedFieldsValue(pageformdata, referencedDataPointName, referencedFieldtype);
                                            //Required if validation
                                            var errorString = getRequiredIfValdiationResult(triggeringFieldDataPointName, triggeringFieldDataPointValue,
                                                referencedDataPointName, referencedDataPointValue, oprator, conditionValue, isExclusif, iCheck.EditCheckErrorMessage);
                                            // Any non-empty result, including the default German
                                            // texts, marks the whole validation as failed.
                                            if (errorString != "")
                                            {
                                                returnValue = false;
                                                returnErrorArrayList.Add(errorString);
                                            }
                                        }

                                        break;
                                    }
                                //3 - Number Range - Minimum / Maximum
                                case (3):
                                    {
                                        // Range, GreaterThan and LessThan checks all read only the
                                        // entered value and the check's configuration. Page data
                                        // is not needed for them.
                                        var rangeCheckString = getRangeLessOrGreaterConditionValue(DataPoint, DataValue, iCheck.EditCheckConfiguration, 3, iCheck.EditCheckErrorMessage);
                                        if (rangeCheckString != "")
                                        {
                                            returnValue = false;
                                            returnErrorArrayList.Add(rangeCheckString);
                                        }
                                        break;
                                    }
                                //4 - Greater Than Minimum 
                                case (4):
                                    {
                                        var rangeCheckString = getRangeLessOrGreaterConditionValue(DataPoint, DataValue, iCheck.EditCheckConfiguration, 4, iCheck.EditCheckErrorMessage);
                                        if (rangeCheckString != "")
                                        {
                                            returnValue = false;
                                            returnErrorArrayList.Add(rangeCheckString);
                                        }
                                        break;
                                    }
                                //5 - Less Than Maximum 
                                case (5):
                                    {
                                        var rangeCheckString = getRangeLessOrGreaterConditionValue(DataPoint, DataValue, iCheck.EditCheckConfiguration, 5, iCheck.EditCheckErrorMessage);
                                        if (rangeCheckString != "")
                                        {
                                            returnValue = false;
                                            returnErrorArrayList.Add(rangeCheckString);
                                        }
                                        break;
                                    }

                                //7 Compare
                                case (7):
                                    {
                                        // A Compare check is skipped when no page data is
                                        // supplied. It compares another field's value with a
                                        // configured value or with today's date.
                                        if (pageformdata != null)
                                        {
                                            //trigger element propperty
                                            var triggeringFieldDataPointName = DataPoint;
                                            var triggeringFieldDataPointValue = DataValue;
                                            //init compare vlaidation
                                            var compareToDataPoint = getEditCheckConfigValue(iCheck.EditCheckConfiguration, "Compare/CompareToField");
                                            var compareToValue = getEditCheckConfigValue(iCheck.EditCheckConfiguration, "Compare/CompareToValue");
                                            var useTodaysDate = getEditCheckConfigValue(iCheck.EditCheckConfiguration, "Compare/useTodaysDate");
                                            // getEditCheckConfigValue never returns null, so a
                                            // missing useTodaysDate node gives an empty string and
                                            // the configured value is kept.
                                            if (useTodaysDate != null && useTodaysDate.ToLower() == "true")
                                            {
                                                // Today is formatted as dd.MM.yyyy, from the local
                                                // server clock, so that it parses as a date under
                                                // the de-DE default culture.
                                                compareToValue = DateTime.Now.ToString("dd.MM.yyyy");
                                            }
                                            var compareToDataPointFieldType = getTypeOfField(compareToDataPoint);
                                            var compareToDataPointFieldValue = getReferencedFieldsValue(pageformdata, compareToDataPoint, compareToDataPointFieldType);
                                            var errorString = getCompareValdiationResult(triggeringFieldDataPointName, triggeringFieldDataPointValue,
                                                compareToDataPoint, compareToDataPointFieldValue, compareToValue, iCheck.EditCheckErrorMessage);
                                            if (errorString != "")
                                            {
                                                returnValue = false;
                                                returnErrorArrayList.Add(errorString);
                                            }
                                        }
                                        break;
                                    }
                                // 8 date future
                                case (8):
                                    {
                                        // A NoFutureDate check compares the entered date with
                                        // either a configured reference date or the current local
                                        // time.
                                        DateTime result;
                                        //datum
                                        if (DateTime.TryParse(DataValue, out result))
                                        {
                                            //init no future date vlaidation

                                            bool useTodaysDate = Convert.ToBoolean(getXMLValue(iCheck.EditCheckConfiguration, "NoFutureDate/useTodaysDate"));
                                            // The ReferenceValue node must exist and hold a valid
                                            // date even when useTodaysDate is true, because it is
                                            // read and converted before that flag is checked. A
                                            // missing node makes getXMLValue throw.
                                            var referenceValue = Convert.ToDateTime(getXMLValue(iCheck.EditCheckConfiguration, "NoFutureDate/ReferenceValue"));
                                            if (useTodaysDate == true)
                                            {
                                                referenceValue = DateTime.Now;
                                            }
                                            if (result > referenceValue)
                                            {
                                                if (iCheck.EditCheckErrorMessage != "")
                                                {
                                                    returnErrorArrayList.Add(iCheck.EditCheckErrorMessage);
                                                }
                                                else
                                                {
                                                    returnErrorArrayList.Add("Datum darf nicht in der Zukunft liegen.");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An empty value passes this check; only a non-empty
                                            // value that is not a date produces the format error.
                                            if (DataValue != "")
                                            {
                                                returnValue = false;
                                                returnErrorArrayList.Add("Ungültiges Format.");
                                            }
                                        }
                                        break;
                                    }
                                // An unknown check type fails the validation and reports its
                                // number, so a new type has to get its own case here.
                                default:
                                    returnValue = false;
                                    returnErrorArrayList.Add("Ungültiger Validierungstyp: " + iCheck.EditCheckType.ToString());
                                    break;

                            }
                        }
                    }
                }
            }
            validationResult.Result = returnValue;
            // Every element added to the list is a string, so the typed array copy cannot fail on
            // the element type.
            validationResult.ErrorMessages = (string[])returnErrorArrayList.ToArray(typeof(string));
            return validationResult;
        }

        /// <summary>
        /// Builds one summary for each form data row of a record. Each summary carries the stored
        /// counts of data point edit checks and failed input checks for that form version, or zeros
        /// when no stored summary exists.
        /// </summary>
        public FormValidationSummary[] GetFormValidationSummaryForRecord(Guid recordGuid)
        {
            System.Collections.ArrayList formValidationArrayList = new System.Collections.ArrayList();   // List to hold all form validation summaries


            CorneaBankDb1Context aCorneaBankDb1Context = new CorneaBankDb1Context();
            // First throws InvalidOperationException when no record has the given GUID, so an
            // unknown record fails here rather than returning an empty array.
            long recordNumber = (aCorneaBankDb1Context.Records.Where(r => r.RecordUniqueIdentifier.Equals(recordGuid)).First()).RecordNumber;
            // The form rows are loaded into a list before the loop, and their order follows the
            // query because no ordering is applied.
            foreach (FormDatum form in (aCorneaBankDb1Context.FormData.Where(f => f.Record == recordNumber)).ToList())
            {
                CorneaBankDb1Context CorneaBankDb1ContextInner = new CorneaBankDb1Context();

                // Each form uses a fresh context, and if several stored summaries share the form
                // version id, only the first one returned by the query is used.
                FormInputCheckResultsSummary fr = CorneaBankDb1ContextInner.FormInputCheckResultsSummaries.Where(i => i.FormVersionId == form.FormVersionId).FirstOrDefault();
                FormValidationSummary formValidationSummary = new FormValidationSummary();
                formValidationSummary.FormVersionGuid = form.FormVersionGuid;
                if (fr != null)
                {
                    formValidationSummary.DataPointInputEditChecks = fr.DataPointInputEditChecks;
                    formValidationSummary.FormFailedInputChecks = fr.FormFailedInputChecks;
                }
                else
                {
                    // A form version with no stored summary reports zero for both counts, the same
                    // as one that has zero checks.
                    formValidationSummary.DataPointInputEditChecks = 0;
                    formValidationSummary.FormFailedInputChecks = 0;
                }

                formValidationArrayList.Add(formValidationSummary);
            }

            return (FormValidationSummary[])formValidationArrayList.ToArray(typeof(FormValidationSummary));
        }
        #endregion
    }
}
