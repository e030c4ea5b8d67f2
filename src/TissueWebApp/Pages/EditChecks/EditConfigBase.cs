/*
 * Edits the settings of one edit check of an assignment and turns them into, or reads them back
 * from, the EditCheckConfiguration XML. OnParametersSet first loads the field list of the
 * assignment's form. Then, for each new Item instance, it fills the shared Annotation from the
 * stored XML, and the input handlers change Annotation and the enable flags as the user works.
 * BuildConfigurationXml writes Annotation out as the child elements of the check chosen by
 * ValidatorId. LoadConfiguration and Parse read those same element names back, so both sides must
 * be changed together.
 */
using System.Globalization;
using System.Xml.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.DropDowns;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{
    /// <summary>
    /// The settings of one edit check (Item.EditCheckType) and their EditCheckConfiguration XML, in
    /// the shape DataInputValidation reads: the check kind as root element, its values as children,
    /// dates as dd.MM.yyyy and numbers as de-DE text.
    /// </summary>
    public class EditConfigBase : ComponentBase
    {
        /// <summary>
        /// Numbers are written and parsed with a comma as the decimal separator, so 2.5 is stored
        /// as "2,5".
        /// </summary>
        private static readonly CultureInfo German = new("de-DE");

        /// <summary>
        /// Maps ValidatorId to the root element name; an id missing here gets the root "EditCheck".
        /// </summary>
        private static readonly Dictionary<int, string> RootNames = new()
        {
            [1] = "Required", [2] = "RequiredIf", [3] = "Range", [4] = "GreaterThan", [5] = "LessThan",
            [6] = "Between", [7] = "Compare", [8] = "NoFutureDate", [1000] = "Custom",
        };

        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        [Parameter]
        public EditCheckAssignmentRequest Item { get; set; }

        [Parameter]
        public string FieldName { get; set; }

        protected IEnumerable<EnumDataInputValidator> EnumDataInputValidators => EditCheckAssignBase.Validators;

        protected SfDropDownList<int, EnumDataInputValidator> ValidFieldRef { get; set; }

        protected SfDropDownList<string, FieldItem> selFieldDDL { get; set; }

        /// <summary>
        /// Reads Item.EditCheckType on every use, so changing the check type on the Item changes
        /// which elements BuildConfigurationXml writes; the value is 0 when there is no Item.
        /// </summary>
        protected int ValidatorId => Item?.EditCheckType ?? 0;

        protected Annotation Annotation { get; set; } = new();

        /// <summary>
        /// Pairs each operator with its XML-escaped form, for example "&lt;=" with "&amp;lt;="; the
        /// escaped form is what a stored operator is matched on when loading and building.
        /// </summary>
        protected IEnumerable<OperatorItem> OperatorTypeListForDropDown { get; } =
            new[] { "=", "!=", "<", ">", "<=", ">=" }.Select(o => new OperatorItem { Value = o, ValueEscaped = System.Security.SecurityElement.Escape(o) }).ToList();

        protected string selectedValidatorFieldTypeForReferencedField { get; set; }

        protected string FormatString { get; } = "dd.MM.yyyy";

        /// <summary>
        /// Enable flags of the value inputs. dateFieldEnabled is switched both by the empty-date
        /// checkbox and by the Compare today's-date checkbox, while DatefieldEnabled serves
        /// GreaterThan and LessThan.
        /// </summary>
        protected bool dateFieldEnabled = true, DatefieldEnabled = true, numberFieldEnabled = true, decimalFieldEnabled = true, selectionFieldEnabled = true;

        /// <summary>
        /// When one of these is set, ReferencedValue writes an empty value for that field type
        /// instead of the entered one.
        /// </summary>
        protected bool useEmptyDateType, useEmptyNumberType, useEmptyDecimalType, useEmptySelectionType;

        protected bool isRequiredIfExclusive;

        protected bool isCurrentDateInput = true;

        protected double decimalstep { get; } = 0.01;

        protected string FieldType => Item?.FieldType ?? "";

        protected string errorMessage { get; set; }

        protected IEnumerable<FieldItem> FieldListForDropDown { get; set; } = new List<FieldItem>();

        protected IEnumerable<FormSelectionListItem> ListItemsForField { get; set; } = new List<FormSelectionListItem>();

        /// <summary>The selection list (GUID) of each field of the form.</summary>
        private Dictionary<string, string> listOfField = new();

        private EditCheckAssignmentRequest loadedItem;
        /// <summary>
        /// Starts at 0, so an Item with FormTypeId 0 never triggers the field-list load and the
        /// lists keep their empty defaults.
        /// </summary>
        private int loadedFormTypeId;

        protected override void OnParametersSet()
        {
            if (Item == null) return;
            // The form's fields are loaded only when the form changes, and before
            // LoadConfiguration, because LoadConfiguration calls ReferTo, which reads
            // FieldListForDropDown and listOfField.
            if (loadedFormTypeId != Item.FormTypeId)
            {
                loadedFormTypeId = Item.FormTypeId;
                var form = new EntityManagement<FormType>(HttpContextAccessor).RetrieveAll().FirstOrDefault(f => f.FormTypeId == Item.FormTypeId);
                var prompts = EditCheckAssignBase.PromptsOf(form?.FormTypeDescription);
                // A prompt lacking an Id or Type element yields null there, because the explicit
                // string cast of a missing XElement gives null.
                FieldListForDropDown = prompts.Select(p => new FieldItem { Id = (string)p.Element("Id"), FieldType = (string)p.Element("Type") }).ToList();
                // When several prompts share an Id, the selection list of the first one is kept.
                listOfField = prompts.GroupBy(p => (string)p.Element("Id")).ToDictionary(g => g.Key, g => (string)g.First().Element("SelectionListId"));
            }
            // Compared by reference: a different instance, such as one made by Copy, reloads the
            // inputs and replaces Annotation, while changed properties on the same instance do
            // not.
            if (!ReferenceEquals(loadedItem, Item))
            {
                loadedItem = Item;
                LoadConfiguration(Item.EditCheckConfiguration);
            }
        }

        protected void OnValueDataInputValidatorChange(ChangeEventArgs<int, EnumDataInputValidator> args) => errorMessage = null;

        protected void OnSelectOperatorChange(ChangeEventArgs<string, OperatorItem> args) { }

        protected void OnSelectFieldNameChange(ChangeEventArgs<string, FieldItem> args) => ReferTo(args.Value);

        /// <summary>The compared field decides the kind of value input and, for lists, its choices.</summary>
        private void ReferTo(string field)
        {
            // The type is null when the field is not in the form's list, which makes
            // ReferencedValue fall back to plain text.
            selectedValidatorFieldTypeForReferencedField = FieldListForDropDown.FirstOrDefault(f => f.Id == field)?.FieldType;
            // Yes/No fields get fixed Yes and No choices; other fields get the items of the
            // selection list whose GUID the field names. If neither applies, the previous choices
            // stay in place.
            if (selectedValidatorFieldTypeForReferencedField == "SelectYesNo")
                ListItemsForField = new[] { "Yes", "No" }.Select(t => new FormSelectionListItem { FormSelectionListItemText = t }).ToList();
            else if (listOfField.TryGetValue(field ?? "", out var guid) && Guid.TryParse(guid, out var listGuid))
            {
                var list = new EntityManagement<FormSelectionList>(HttpContextAccessor).RetrieveAll().FirstOrDefault(l => l.FormSelectionListGuid == listGuid);
                ListItemsForField = new EntityManagement<FormSelectionListItem>(HttpContextAccessor).RetrieveAll().Where(i => i.FormSelectionListId == list?.Id).ToList();
            }
        }

        protected void OnChange(ChangeEventArgs args) { }

        /// <summary>
        /// Each value input is enabled exactly when its use-empty checkbox is cleared.
        /// </summary>
        protected void useEmptyDateTypeCheckboxChange(ChangeEventArgs args) => dateFieldEnabled = !useEmptyDateType;
        protected void useEmptyNumberTypeCheckboxChange(ChangeEventArgs args) => numberFieldEnabled = !useEmptyNumberType;
        protected void useEmptyDecimalTypeCheckboxChange(ChangeEventArgs args) => decimalFieldEnabled = !useEmptyDecimalType;
        protected void useEmptySelectionTypeCheckboxChange(ChangeEventArgs args) => selectionFieldEnabled = !useEmptySelectionType;

        /// <summary>
        /// Copies the page flag into Annotation; BuildConfigurationXml itself writes the page flag
        /// as isExclusive.
        /// </summary>
        protected void exclusiveRequiredIfChange(ChangeEventArgs args) => Annotation.isRequiredIfExclusive = isRequiredIfExclusive;

        protected void ValueLimitChange(ChangeEventArgs args) { }

        protected void currentDateCheckedChangedGreaterThan(ChangeEventArgs args) => DatefieldEnabled = !Annotation.useTodaysDateGreaterThan;
        protected void currentDateCheckedChangedLessThan(ChangeEventArgs args) => DatefieldEnabled = !Annotation.useTodaysDateLessThan;
        protected void currentDateCheckedChangedCompare(ChangeEventArgs args) => dateFieldEnabled = !Annotation.useTodaysDate;

        protected void currentDateCheckedChangedNoFuture(ChangeEventArgs args)
        {
            // isCurrentDateInput is kept as the inverse of useTodaysDate, and the reference date
            // is recomputed.
            isCurrentDateInput = !Annotation.useTodaysDate;
            CalculateOffsetDate();
        }

        protected void ValueDayChangeHandler(ChangeEventArgs args) => CalculateOffsetDate();
        protected void ValueMonthChangeHandler(ChangeEventArgs args) => CalculateOffsetDate();
        protected void ValueYearChangeHandler(ChangeEventArgs args) => CalculateOffsetDate();

        /// <summary>Today moved by the offsets: the reference date of a NoFutureDate check.</summary>
        private void CalculateOffsetDate()
        {
            var date = DateTime.Today;
            // Offsets are applied days first, then months, then years, and each may be negative.
            // AddMonths clamps to the month's last day, so a 31st plus one month lands on the 30th
            // or earlier. With useTodaysDate the offsets are ignored.
            if (!Annotation.useTodaysDate)
                date = date.AddDays(Annotation.OffsetDays).AddMonths(Annotation.OffsetMonths).AddYears(Annotation.OffsetYears);
            Annotation.ReferenceValue = date;
            // The same date is kept both as a value and as its dd.MM.yyyy text for display.
            Annotation.CalculatedOffsetDateAsString = date.ToString(FormatString);
        }

        protected void ValueChangeHandlerDate(DateTime? min, DateTime? max) => CheckOrder(min > max);
        protected void ValueChangeHandlerdecimal(double min, double max) => CheckOrder(min > max);
        protected void ValueChangeHandlerint(int min, int max) => CheckOrder(min > max);

        /// <summary>
        /// For a minimum of 5 and a maximum of 3 the German error text (minimum greater than
        /// maximum) is set. Equal values or a missing date clear it, since a comparison with a null
        /// DateTime? is false.
        /// </summary>
        private void CheckOrder(bool minAboveMax) => errorMessage = minAboveMax ? "Der Minimalwert ist größer als der Maximalwert." : null;

        private string Date(DateTime? date) => date?.ToString(FormatString) ?? "";

        /// <summary>The value input of the field's own type (Range, GreaterThan, LessThan, Between).</summary>
        private string OwnValue(DateTime? date, int number, double dec) => FieldType.ToLower() switch
        {
            "date" or "time" => Date(date),
            "decimal" => dec.ToString(German),
            _ => number.ToString(German),
        };

        /// <summary>The value input of the compared field's type (RequiredIf, Compare).</summary>
        private string ReferencedValue(DateTime? date, int number, double dec, string selection, string text) => selectedValidatorFieldTypeForReferencedField switch
        {
            "date" => useEmptyDateType ? "" : Date(date),
            "number" => useEmptyNumberType ? "" : number.ToString(German),
            "decimal" => useEmptyDecimalType ? "" : dec.ToString(German),
            "selection" or "multiselection" or "SelectYesNo" => useEmptySelectionType ? "" : selection,
            _ => text,
        };

        /// <summary>The EditCheckConfiguration XML of the chosen check and its settings.</summary>
        public string BuildConfigurationXml()
        {
            var a = Annotation;
            // Each case lists the child elements its check needs, and booleans are written as
            // "true" or "false", which is what Flag reads back. For example, a Range check on a
            // decimal field with minimum 1.5, maximum 10 and the limit option off writes MinValue
            // "1,5", MaxValue "10" and useLimit "false". An operator not in the dropdown list is
            // written as an empty Operator. GreaterThan, LessThan and Compare (Compare only for a
            // date field) put today's text in place of the entered date when their today's-date
            // option is set. NoFutureDate uses today when it has no reference date, and an
            // unlisted id gives no children.
            object[] values = ValidatorId switch
            {
                (int)DataInputValidators.Required => new object[] { new XElement("RequiredValue", a.RequiredValue) },
                (int)DataInputValidators.RequiredIf => new object[] { new XElement("CompareToField", a.CompareToField),
                    new XElement("Operator", OperatorTypeListForDropDown.FirstOrDefault(o => o.ValueEscaped == a.Operator.ValueEscaped)?.Value ?? ""),
                    new XElement("ConditionValue", ReferencedValue(a.ConditionValueDate, a.ConditionValueInt, a.ConditionValuedecimal, a.ConditionValueSelectionString, a.ConditionValue)),
                    new XElement("isExclusive", isRequiredIfExclusive) },
                (int)DataInputValidators.Range or (int)DataInputValidators.Between => new object[] { new XElement("MinValue", OwnValue(a.MinValueDate, a.MinValueint, a.MinValuedecimal)),
                    new XElement("MaxValue", OwnValue(a.MaxValueDate, a.MaxValueint, a.MaxValuedecimal)), new XElement("useLimit", a.useRangeGreaterOrLessGrenzwerte) },
                (int)DataInputValidators.GreaterThan => new object[] { new XElement("MinValue", a.useTodaysDateGreaterThan ? Date(DateTime.Today) : OwnValue(a.MinValueDate, a.MinValueint, a.MinValuedecimal)),
                    new XElement("useLimit", a.useRangeGreaterOrLessGrenzwerte), new XElement("useTodaysDate", a.useTodaysDateGreaterThan) },
                (int)DataInputValidators.LessThan => new object[] { new XElement("MaxValue", a.useTodaysDateLessThan ? Date(DateTime.Today) : OwnValue(a.MaxValueDate, a.MaxValueint, a.MaxValuedecimal)),
                    new XElement("useLimit", a.useRangeGreaterOrLessGrenzwerte), new XElement("useTodaysDate", a.useTodaysDateLessThan) },
                (int)DataInputValidators.Compare => new object[] { new XElement("CompareToField", a.CompareToField),
                    new XElement("CompareToValue", selectedValidatorFieldTypeForReferencedField == "date" && a.useTodaysDate ? Date(DateTime.Today)
                        : ReferencedValue(a.CompareToValueDate, a.CompareToValueInt, a.CompareToValuedecimal, a.CompareToValueSelectionString, a.CompareToValue)),
                    new XElement("useTodaysDate", a.useTodaysDate) },
                (int)DataInputValidators.NoFutureDate => new object[] { new XElement("useTodaysDate", a.useTodaysDate), new XElement("ReferenceValue", Date(a.ReferenceValue ?? DateTime.Today)),
                    new XElement("OffsetDays", a.OffsetDays), new XElement("OffsetMonths", a.OffsetMonths), new XElement("OffsetYears", a.OffsetYears) },
                (int)DataInputValidators.Custom => new object[] { new XElement("AssemblyName", a.AssemblyName), new XElement("ClassName", a.ClassName) },
                _ => Array.Empty<object>(),
            };
            // DisableFormatting writes the XML on one line without indentation.
            return new XElement(RootNames.GetValueOrDefault(ValidatorId, "EditCheck"), values).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Fills the inputs from a stored configuration (editing an assignment).</summary>
        private void LoadConfiguration(string xml)
        {
            // A fresh Annotation comes first, so no value of the previous Item survives; a null,
            // empty or malformed configuration leaves it blank.
            Annotation = new Annotation();
            XElement root;
            try { root = XElement.Parse(xml ?? ""); }
            catch (System.Xml.XmlException) { return; }
            // A missing element reads as an empty string.
            string Text(string name) => (string)root.Element(name) ?? "";
            // Only the exact lower-case text "true" counts, which is how XElement writes a true
            // bool.
            bool Flag(string name) => Text(name) == "true";
            var a = Annotation;
            a.RequiredValue = Flag("RequiredValue");
            a.CompareToField = Text("CompareToField");
            // Runs before the values are read, so the choices and the input type fit the compared
            // field.
            ReferTo(a.CompareToField);
            // The operator is stored unescaped, so it is escaped again to match the ValueEscaped
            // of an operator in the dropdown.
            a.Operator.ValueEscaped = System.Security.SecurityElement.Escape(Text("Operator"));
            isRequiredIfExclusive = a.isRequiredIfExclusive = Flag("isExclusive");
            a.useRangeGreaterOrLessGrenzwerte = Flag("useLimit");
            a.useTodaysDate = Flag("useTodaysDate");
            // Each check writes at most one useTodaysDate element, so that one value is copied to
            // the GreaterThan and LessThan flags as well.
            a.useTodaysDateGreaterThan = a.useTodaysDateLessThan = a.useTodaysDate;
            a.AssemblyName = Text("AssemblyName");
            a.ClassName = Text("ClassName");
            // Missing or non-numeric offsets become 0.
            a.OffsetDays = int.TryParse(Text("OffsetDays"), out var d) ? d : 0;
            a.OffsetMonths = int.TryParse(Text("OffsetMonths"), out var m) ? m : 0;
            a.OffsetYears = int.TryParse(Text("OffsetYears"), out var y) ? y : 0;
            // Only NoFutureDate shows the reference date; its offsets were read just above, as
            // CalculateOffsetDate needs them.
            if (ValidatorId == (int)DataInputValidators.NoFutureDate) CalculateOffsetDate();
            (a.MinValueDate, a.MinValueint, a.MinValuedecimal, a.MinValue) = Parse(Text("MinValue"));
            (a.MaxValueDate, a.MaxValueint, a.MaxValuedecimal, a.MaxValue) = Parse(Text("MaxValue"));
            (a.ConditionValueDate, a.ConditionValueInt, a.ConditionValuedecimal, a.ConditionValue) = Parse(Text("ConditionValue"));
            (a.CompareToValueDate, a.CompareToValueInt, a.CompareToValuedecimal, a.CompareToValue) = Parse(Text("CompareToValue"));
            // The raw stored text also fills the selection inputs, since ReferencedValue writes a
            // selection unchanged.
            a.ConditionValueSelectionString = a.ConditionValue;
            a.CompareToValueSelectionString = a.CompareToValue;
        }

        /// <summary>
        /// Tries each reading on the same text and keeps all four results, with failures as null or
        /// 0. "3" gives no date, 3, 3.0 and "3"; "2,5" gives no date, 0, 2.5 and "2,5", since an
        /// int cannot take a nonzero fraction.
        /// </summary>
        private (DateTime?, int, double, string) Parse(string text) =>
            (DateTime.TryParseExact(text, FormatString, German, DateTimeStyles.None, out var date) ? date : null,
             int.TryParse(text, NumberStyles.Number, German, out var number) ? number : 0,
             double.TryParse(text, NumberStyles.Number, German, out var dec) ? dec : 0, text);
    }
}
