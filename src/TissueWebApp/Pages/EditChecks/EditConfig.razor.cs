/*
 * Renders the editor for one validation rule by building the Blazor render tree by hand instead of
 * from markup. A dropdown bound to Item.EditCheckType comes first, and ValidatorId then decides
 * which section of inputs follows. Each section writes straight into the Annotation object held by
 * EditConfigBase through AddBinding, which emits the Value, ValueChanged and ValueExpression
 * triple. Small helpers build wrapper divs, checkboxes and numeric inputs from a base sequence
 * number plus fixed offsets, so every caller leaves a gap in its own numbering equal to the
 * helper's span. Type-specific inputs are picked from FieldType for the edited field and from
 * selectedValidatorFieldTypeForReferencedField for a compared field.
 */
using System.Security.Claims;
using System.Linq.Expressions;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.EntityFrameworkCore;

using MudBlazor;
using Newtonsoft.Json;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;

using static Microsoft.AspNetCore.Components.Web.RenderMode;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using FloatLabelType = Syncfusion.Blazor.Inputs.FloatLabelType;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{

    /// <summary>
    /// Draws its data and handlers from EditConfigBase: Item, Annotation, ValidatorId, the
    /// field-type strings, the *Enabled flags, errorMessage and the change handlers all live there
    /// and are only read or bound here.
    /// </summary>
    public class EditConfigComponent : EditConfigBase
    {
        [Inject] private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Emitted as raw markup after the form. A style element in the page applies to the whole
        /// document, so these class rules reach any element that uses the same class names, not
        /// just this component.
        /// </summary>
        private const string StyleMarkup = "<style>\r\n    .control-wrapper {\r\n        max-width: 250px;\r\n        margin: 0 auto;\r\n        padding: 30px 0px 0px;\r\n    }\r\n\r\n    .example-label {\r\n        font-size: 14px;\r\n        margin-bottom: 6px;\r\n    }\r\n\r\n    .example-content {\r\n        padding: 0px 0px 15px 0px;\r\n    }\r\n\r\n        .example-content:last-child {\r\n            padding: 0px 0px 15px 0px;\r\n        }\r\n\r\n    .submit-btn {\r\n        display: flex;\r\n        justify-content: center;\r\n    }\r\n\r\n    .validation-message {\r\n        color: red;\r\n        padding: 5px 0px 0px;\r\n    }\r\n</style>";

        /// <summary>
        /// Opens an outer form-row div and puts the check-type dropdown in its own column div. The
        /// section whose DataInputValidators member equals ValidatorId then renders inside that
        /// outer div. If no member matches, only the dropdown shows. The style block follows after
        /// the outer div closes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "form-group col-md-6");
            // The dropdown holds EnumDataInputValidator items keyed by int. The field settings in
            // its child content show each item's Name and bind its EnumId.
            builder.OpenComponent<SfDropDownList<int, EnumDataInputValidator>>(4);
            builder.AddComponentParameter(5, "ID", "DataInputValidatorName");
            builder.AddComponentParameter(6, "DataSource", EnumDataInputValidators);
            builder.AddComponentParameter(7, "FloatLabelType", FloatLabelType.Always);
            builder.AddComponentParameter(8, "Placeholder", "Prüfungstyp");
            // AddBinding takes sequences 9, 10 and 11 for Value, ValueChanged and ValueExpression,
            // which is why the next frame starts at 12.
            AddBinding(builder, 9, "Value", Item.EditCheckType, value => Item.EditCheckType = value, () => Item.EditCheckType);
            // ChildContent is its own RenderFragment. Its frames are numbered 13 to 18 here, but
            // they are built by the fragment's builder, not the outer one.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(13);
                content.AddComponentParameter(14, "Text", "Name");
                content.AddComponentParameter(15, "Value", "EnumId");
                content.CloseComponent();
                content.AddMarkupContent(16, "\r\n            ");
                content.OpenComponent<DropDownListEvents<int, EnumDataInputValidator>>(17);
                // A selection change also reaches OnValueDataInputValidatorChange in the base
                // class, in addition to the two-way binding of Item.EditCheckType.
                content.AddComponentParameter(18, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int, EnumDataInputValidator>>(this, OnValueDataInputValidatorChange));
                content.CloseComponent();
            }));
            // Stores the rendered dropdown instance in ValidFieldRef. The framework assigns
            // component references after rendering, so the field is not yet set while the first
            // BuildRenderTree call runs.
            builder.AddComponentReferenceCapture(19, component => ValidFieldRef = (SfDropDownList<int, EnumDataInputValidator>)component);
            builder.CloseComponent();
            // Closes only the inner column div. The outer form-row stays open, so the chosen
            // section is nested inside it until the final close below.
            builder.CloseElement();

            // Each test compares ValidatorId with one DataInputValidators member cast to int. For
            // example, a RequiredIf value fails the Required test and builds the conditional
            // section instead.
            if (ValidatorId == (int)DataInputValidators.Required)
            {
                BuildRequiredSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.RequiredIf)
            {
                BuildRequiredIfSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.Range)
            {
                BuildRangeSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.GreaterThan)
            {
                BuildGreaterThanSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.LessThan)
            {
                BuildLessThanSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.Between)
            {
                BuildValuePairSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.Compare)
            {
                BuildCompareSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.NoFutureDate)
            {
                BuildDateOffsetSection(builder);
            }
            if (ValidatorId == (int)DataInputValidators.Custom)
            {
                BuildCustomSection(builder);
            }

            // Ends the outer form-row div opened at the start of this method.
            builder.CloseElement();
            // Sequences 693 and 694 are above every number the sections use (the custom section's
            // highest is 690), so these frames never share a number with a section frame.
            builder.AddMarkupContent(693, "\r\n\r\n\r\n");
            builder.AddMarkupContent(694, StyleMarkup);
        }

        /// <summary>
        /// A single checkbox bound to Annotation.RequiredValue. It does not use
        /// OpenSectionContainer and wraps itself in its own form-row and column divs.
        /// </summary>
        private void BuildRequiredSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "form-row");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "form-group col-md-6");
            builder.AddMarkupContent(24, "<br>\r\n                ");
            // AddCheckBox spans 25 to 30: component 25, label 26, handler 27, then the Checked
            // binding at 28 to 30. The following markup therefore uses 31.
            AddCheckBox(builder, 25, "Required", OnChange, Annotation.RequiredValue, value => Annotation.RequiredValue = value, () => Annotation.RequiredValue);
            builder.AddMarkupContent(31, "\r\n                <br><br>");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Edits a conditional requirement: a referenced field, an operator, the triggering value
        /// and an exclusive flag. The value input depends on
        /// selectedValidatorFieldTypeForReferencedField, compared case-sensitively, so "Date" would
        /// fall to the text box.
        /// </summary>
        private void BuildRequiredIfSection(RenderTreeBuilder builder)
        {
            // Opens three nested divs with sequences 32 to 37. The last three CloseElement calls
            // of this method close them.
            OpenSectionContainer(builder, 32);
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "example-content");
            builder.AddMarkupContent(40, "<label for=\"CompareToField\" class=\"example-label\">zu vergleichendes Feld</label>\r\n                        ");
            // Shares AddCompareFieldDropDown with the compare section, so selFieldDDL ends up
            // holding whichever of the two dropdowns was last rendered.
            AddCompareFieldDropDown(builder, 41);
            builder.CloseElement();
            builder.AddMarkupContent(57, "\r\n                    ");
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "example-content");
            builder.AddMarkupContent(60, "<label for=\"ConditionText\" class=\"example-label\">Operator </label>\r\n                        ");
            // The operator list shows each OperatorItem's Value and stores its ValueEscaped in
            // Annotation.Operator.ValueEscaped. Annotation.Operator is dereferenced while
            // building, so it must be non-null before this section renders.
            builder.OpenComponent<SfDropDownList<string, OperatorItem>>(61);
            builder.AddComponentParameter(62, "ID", "Operator");
            builder.AddComponentParameter(63, "DataSource", OperatorTypeListForDropDown);
            builder.AddComponentParameter(64, "FloatLabelType", FloatLabelType.Never);
            builder.AddComponentParameter(65, "Placeholder", "Bitte auswählen");
            AddBinding(builder, 66, "Value", Annotation.Operator.ValueEscaped, value => Annotation.Operator.ValueEscaped = value, () => Annotation.Operator.ValueEscaped);
            builder.AddAttribute(69, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(70);
                content.AddComponentParameter(71, "Text", "Value");
                content.AddComponentParameter(72, "Value", "ValueEscaped");
                content.CloseComponent();
                content.AddMarkupContent(73, "\r\n                            ");
                content.OpenComponent<DropDownListEvents<string, OperatorItem>>(74);
                content.AddComponentParameter(75, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, OperatorItem>>(this, OnSelectOperatorChange));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(76, "\r\n                    ");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "example-content");
            builder.AddMarkupContent(79, "<label for=\"ConditionText\" class=\"example-label\">Wert </label>");
            // For a date field, renders a picker bound to ConditionValueDate with Format from
            // FormatString, plus a checkbox for using an empty value. Enabled follows the
            // base-class flag dateFieldEnabled.
            if (selectedValidatorFieldTypeForReferencedField == "date")
            {
                builder.OpenComponent<SfDatePicker<DateTime?>>(80);
                builder.AddComponentParameter(81, "Placeholder", "Wert");
                builder.AddComponentParameter(82, "FloatLabelType", FloatLabelType.Never);
                builder.AddComponentParameter(83, "ValidateOnInput", true);
                builder.AddComponentParameter(84, "Format", FormatString);
                builder.AddComponentParameter(85, "Enabled", dateFieldEnabled);
                AddBinding(builder, 86, "Value", Annotation.ConditionValueDate, value => Annotation.ConditionValueDate = value, () => Annotation.ConditionValueDate);
                builder.CloseComponent();
                builder.AddMarkupContent(89, "\r\n                            ");
                // The empty-value checkbox binds the base-class flag useEmptyDateType and also
                // reports the toggle through useEmptyDateTypeCheckboxChange.
                AddCheckBox(builder, 90, "leeren Wert verwenden", useEmptyDateTypeCheckboxChange, useEmptyDateType, value => useEmptyDateType = value, () => useEmptyDateType);
            }
            else if (selectedValidatorFieldTypeForReferencedField == "number")
            {
                // For a number field, renders an integer box bound to ConditionValueInt inside its
                // own content div, enabled by numberFieldEnabled, with its own empty-value
                // checkbox.
                builder.OpenElement(96, "div");
                builder.AddAttribute(97, "class", "example-content");
                builder.AddMarkupContent(98, LabelMarkup("MinValue", "Max Value"));
                builder.OpenComponent<SfNumericTextBox<int>>(99);
                builder.AddComponentParameter(100, "Placeholder", "Wert");
                builder.AddComponentParameter(101, "Enabled", numberFieldEnabled);
                builder.AddComponentParameter(102, "FloatLabelType", FloatLabelType.Never);
                AddBinding(builder, 103, "Value", Annotation.ConditionValueInt, value => Annotation.ConditionValueInt = value, () => Annotation.ConditionValueInt);
                builder.CloseComponent();
                builder.AddMarkupContent(106, "\r\n                                ");
                AddCheckBox(builder, 107, "leeren Wert verwenden", useEmptyNumberTypeCheckboxChange, useEmptyNumberType, value => useEmptyNumberType = value, () => useEmptyNumberType);
                builder.CloseElement();
            }
            else if (selectedValidatorFieldTypeForReferencedField == "decimal")
            {
                // For a decimal field, renders a double box bound to ConditionValuedecimal that
                // steps by decimalstep and is enabled by decimalFieldEnabled.
                builder.OpenElement(113, "div");
                builder.AddAttribute(114, "class", "example-content");
                builder.AddMarkupContent(115, LabelMarkup("MinValue", "Min Value"));
                builder.OpenComponent<SfNumericTextBox<double>>(116);
                builder.AddComponentParameter(117, "Step", decimalstep);
                builder.AddComponentParameter(118, "Placeholder", "Wert");
                builder.AddComponentParameter(119, "Enabled", decimalFieldEnabled);
                builder.AddComponentParameter(120, "FloatLabelType", FloatLabelType.Never);
                AddBinding(builder, 121, "Value", Annotation.ConditionValuedecimal, value => Annotation.ConditionValuedecimal = value, () => Annotation.ConditionValuedecimal);
                builder.CloseComponent();
                builder.AddMarkupContent(124, "\r\n                                ");
                AddCheckBox(builder, 125, "leeren Wwert verwenden", useEmptyDecimalTypeCheckboxChange, useEmptyDecimalType, value => useEmptyDecimalType = value, () => useEmptyDecimalType);
                builder.CloseElement();
            }
            else if (selectedValidatorFieldTypeForReferencedField == "selection" || selectedValidatorFieldTypeForReferencedField == "multiselection" || selectedValidatorFieldTypeForReferencedField == "SelectYesNo")
            {
                // Selection, multiselection and SelectYesNo share one dropdown over
                // ListItemsForField that stores the chosen item's text in
                // ConditionValueSelectionString. The helper spans 131 to 140, and the markup then
                // continues at 144.
                AddSelectionListDropDown(builder, 131, Annotation.ConditionValueSelectionString, value => Annotation.ConditionValueSelectionString = value, () => Annotation.ConditionValueSelectionString);
                builder.AddMarkupContent(144, "\r\n                            ");
                AddCheckBox(builder, 145, "leeren Wert verwenden", useEmptySelectionTypeCheckboxChange, useEmptySelectionType, value => useEmptySelectionType = value, () => useEmptySelectionType);
            }
            else
            {
                // Any other type, including an empty or unrecognised one, falls back to a plain
                // text box bound to ConditionValue, with no empty-value checkbox.
                builder.OpenComponent<SfTextBox>(151);
                builder.AddComponentParameter(152, "Placeholder", "Wert");
                builder.AddComponentParameter(153, "FloatLabelType", FloatLabelType.Never);
                AddBinding(builder, 154, "Value", Annotation.ConditionValue, value => Annotation.ConditionValue = value, () => Annotation.ConditionValue);
                builder.CloseComponent();
            }
            builder.AddMarkupContent(157, "<br><br>\r\n                        ");
            builder.OpenElement(158, "div");
            builder.AddAttribute(159, "class", "example-content");
            // The exclusive flag lives in the base-class field isRequiredIfExclusive and is also
            // reported through exclusiveRequiredIfChange.
            AddCheckBox(builder, 160, "exklusiv?", exclusiveRequiredIfChange, isRequiredIfExclusive, value => isRequiredIfExclusive = value, () => isRequiredIfExclusive);
            builder.CloseElement();
            // This close ends the value div opened at sequence 77. The next three end the section
            // container.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// FieldType is lower-cased before each comparison, so "Date" and "date" both select the
        /// date branch. FieldType must not be null, because ToLower is called on it directly.
        /// </summary>
        private void BuildRangeSection(RenderTreeBuilder builder)
        {
            // Date and time fields share the same pair of date pickers, bound to MinValueDate and
            // MaxValueDate.
            if (FieldType.ToLower() == "date" || FieldType.ToLower() == "time")
            {
                OpenSectionContainer(builder, 166);
                builder.OpenElement(172, "div");
                builder.AddAttribute(173, "class", "example-content");
                builder.AddMarkupContent(174, "<label for=\"MinimumDate\" class=\"example-label\">Von Datum</label>\r\n                            ");
                builder.OpenComponent<SfDatePicker<DateTime?>>(175);
                builder.AddComponentParameter(176, "Placeholder", "Enter a minimum Date Value");
                // On focus loss, both pickers pass the current min and max to
                // ValueChangeHandlerDate. The lambda reads Annotation when the event fires, not
                // when the tree was built, so it sees whatever both fields hold at that moment.
                builder.AddComponentParameter(177, "onfocusout", Callback<FocusEventArgs>(() => ValueChangeHandlerDate(Annotation.MinValueDate, Annotation.MaxValueDate)));
                AddBinding(builder, 178, "Value", Annotation.MinValueDate, value => Annotation.MinValueDate = value, () => Annotation.MinValueDate);
                builder.CloseComponent();
                builder.AddMarkupContent(181, "\r\n                            ");
                // The max picker sits in a content div nested inside the min picker's div. The
                // first CloseElement after it ends this nested div, and a later one ends the outer
                // content div.
                builder.OpenElement(182, "div");
                builder.AddAttribute(183, "class", "example-content");
                builder.AddMarkupContent(184, "<label for=\"Maximum Date\" class=\"example-label\">Bis Datum</label>\r\n                                ");
                builder.OpenComponent<SfDatePicker<DateTime?>>(185);
                builder.AddComponentParameter(186, "Placeholder", "Enter a maxsimum Date Value");
                builder.AddComponentParameter(187, "onfocusout", Callback<FocusEventArgs>(() => ValueChangeHandlerDate(Annotation.MinValueDate, Annotation.MaxValueDate)));
                AddBinding(builder, 188, "Value", Annotation.MaxValueDate, value => Annotation.MaxValueDate = value, () => Annotation.MaxValueDate);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(191, "\r\n                            ");
                // The limit checkbox takes sequences 192 to 199 and binds
                // useRangeGreaterOrLessGrenzwerte. The span at 201 shows errorMessage.
                AddValueLimitCheckBox(builder, 192);
                builder.AddMarkupContent(200, "\r\n                            ");
                AddValidationMessage(builder, 201);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // For the numeric range, decimal uses double inputs and number uses int inputs.
                // Any other FieldType, such as "text", renders only the limit checkbox and the
                // message, with no bound bound inputs.
                OpenSectionContainer(builder, 205);
                if (FieldType.ToLower() == "decimal")
                {
                    // Both decimal inputs run ValueChangeHandlerdecimal with both bounds, so
                    // editing either side rechecks the pair. For example, min 5.5 and max 2.0
                    // reach the handler together.
                    AddDecimalInput(builder, 211, "MinValue", "Min Value", "Enter a min value", () => ValueChangeHandlerdecimal(Annotation.MinValuedecimal, Annotation.MaxValuedecimal), Annotation.MinValuedecimal, value => Annotation.MinValuedecimal = value, () => Annotation.MinValuedecimal);
                    builder.AddMarkupContent(221, "\r\n                            ");
                    AddDecimalInput(builder, 222, "MaxValue", "Max Value", "Enter a max value", () => ValueChangeHandlerdecimal(Annotation.MinValuedecimal, Annotation.MaxValuedecimal), Annotation.MaxValuedecimal, value => Annotation.MaxValuedecimal = value, () => Annotation.MaxValuedecimal);
                }
                else if (FieldType.ToLower() == "number")
                {
                    // This is the integer counterpart of the decimal inputs. Each input spans nine
                    // sequences (232 to 240), so the markup uses 241 and the max input starts at
                    // 242.
                    AddIntegerInput(builder, 232, "MinValue", "Minimum Value", "Enter a min value", () => ValueChangeHandlerint(Annotation.MinValueint, Annotation.MaxValueint), Annotation.MinValueint, value => Annotation.MinValueint = value, () => Annotation.MinValueint);
                    builder.AddMarkupContent(241, "\r\n                            ");
                    AddIntegerInput(builder, 242, "MaxValue", "Max Value", "Enter a max value", () => ValueChangeHandlerint(Annotation.MinValueint, Annotation.MaxValueint), Annotation.MaxValueint, value => Annotation.MaxValueint = value, () => Annotation.MaxValueint);
                }
                AddValueLimitCheckBox(builder, 251);
                builder.AddMarkupContent(259, "\r\n\r\n                        ");
                AddValidationMessage(builder, 260);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The greater-than threshold is stored in the Min fields (MinValueDate, MinValuedecimal,
        /// MinValueint), the same fields the range section uses for its lower bound.
        /// </summary>
        private void BuildGreaterThanSection(RenderTreeBuilder builder)
        {
            if (FieldType.ToLower() == "date" || FieldType.ToLower() == "time")
            {
                OpenSectionContainer(builder, 264);
                builder.OpenElement(270, "div");
                builder.AddAttribute(271, "class", "example-content");
                builder.AddMarkupContent(272, "<label for=\"ReferenceDate\" class=\"example-label\">Date</label>\r\n                            ");
                builder.OpenComponent<SfDatePicker<DateTime?>>(273);
                // Enabled here follows DatefieldEnabled, a different base-class member from the
                // dateFieldEnabled used by the condition sections.
                builder.AddComponentParameter(274, "Enabled", DatefieldEnabled);
                builder.AddComponentParameter(275, "Placeholder", "Enter a ReferenceDate");
                builder.AddComponentParameter(276, "ValidateOnInput", true);
                builder.AddComponentParameter(277, "Format", FormatString);
                AddBinding(builder, 278, "Value", Annotation.MinValueDate, value => Annotation.MinValueDate = value, () => Annotation.MinValueDate);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(281, "\r\n                        ");
                AddValueLimitCheckBox(builder, 282);
                builder.AddMarkupContent(290, "\r\n                        ");
                // The today's-date option for this check has its own flag,
                // useTodaysDateGreaterThan, and its own handler,
                // currentDateCheckedChangedGreaterThan.
                AddTodayCheckBox(builder, 291, currentDateCheckedChangedGreaterThan, Annotation.useTodaysDateGreaterThan, value => Annotation.useTodaysDateGreaterThan = value, () => Annotation.useTodaysDateGreaterThan);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                OpenSectionContainer(builder, 299);
                if (FieldType.ToLower() == "decimal")
                {
                    // Passing null for onChange leaves out the OnChange parameter, so no min/max
                    // handler runs for a single threshold.
                    AddDecimalInput(builder, 305, "MinValue", "Min Value", "Enter a min value", null, Annotation.MinValuedecimal, value => Annotation.MinValuedecimal = value, () => Annotation.MinValuedecimal);
                }
                else if (FieldType.ToLower() == "number")
                {
                    AddIntegerInput(builder, 314, "MinValue", "Min Value", "Enter a min value", null, Annotation.MinValueint, value => Annotation.MinValueint = value, () => Annotation.MinValueint);
                }
                AddValueLimitCheckBox(builder, 322);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// The less-than threshold is stored in the Max fields (MaxValueDate, MaxValuedecimal,
        /// MaxValueint), mirroring how the greater-than section uses the Min fields.
        /// </summary>
        private void BuildLessThanSection(RenderTreeBuilder builder)
        {
            if (FieldType.ToLower() == "date" || FieldType.ToLower() == "time")
            {
                OpenSectionContainer(builder, 330);
                builder.OpenElement(336, "div");
                builder.AddAttribute(337, "class", "example-content");
                builder.AddMarkupContent(338, "<label for=\"FutureDate\" class=\"example-label\">Datum kleiner als</label>\r\n                            ");
                builder.OpenComponent<SfDatePicker<DateTime?>>(339);
                builder.AddComponentParameter(340, "Enabled", DatefieldEnabled);
                builder.AddComponentParameter(341, "Placeholder", "Enter a Date");
                builder.AddComponentParameter(342, "ValidateOnInput", true);
                builder.AddComponentParameter(343, "Format", FormatString);
                AddBinding(builder, 344, "Value", Annotation.MaxValueDate, value => Annotation.MaxValueDate = value, () => Annotation.MaxValueDate);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(347, "\r\n                        ");
                AddValueLimitCheckBox(builder, 348);
                builder.AddMarkupContent(356, "\r\n                        ");
                // Uses the separate flag useTodaysDateLessThan and the handler
                // currentDateCheckedChangedLessThan.
                AddTodayCheckBox(builder, 357, currentDateCheckedChangedLessThan, Annotation.useTodaysDateLessThan, value => Annotation.useTodaysDateLessThan = value, () => Annotation.useTodaysDateLessThan);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                OpenSectionContainer(builder, 365);
                if (FieldType.ToLower() == "decimal")
                {
                    AddDecimalInput(builder, 371, "MinValue", "Min Value", "Enter a min value", null, Annotation.MaxValuedecimal, value => Annotation.MaxValuedecimal = value, () => Annotation.MaxValuedecimal);
                }
                else if (FieldType.ToLower() == "number")
                {
                    AddIntegerInput(builder, 380, "MinValue", "Min Value", "Enter a min value", null, Annotation.MaxValueint, value => Annotation.MaxValueint = value, () => Annotation.MaxValueint);
                }
                AddValueLimitCheckBox(builder, 388);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Edits two values held in the Min and Max fields. The date branch calls
        /// ValueChangeHandlerDate from OnChange rather than on focus loss. It also builds its own
        /// wrapper divs, whose innermost div is example-content instead of form-group.
        /// </summary>
        private void BuildValuePairSection(RenderTreeBuilder builder)
        {
            if (FieldType.ToLower() == "date" || FieldType.ToLower() == "time")
            {
                builder.OpenElement(396, "div");
                builder.AddAttribute(397, "class", "control-section col-lg-12");
                builder.OpenElement(398, "div");
                builder.AddAttribute(399, "class", "control-wrapper");
                builder.OpenElement(400, "div");
                builder.AddAttribute(401, "class", "example-content");
                builder.AddMarkupContent(402, "<label for=\"DateValue1\" class=\"example-label\">Datumswert 1</label>\r\n                        ");
                builder.OpenComponent<SfDatePicker<DateTime?>>(403);
                builder.AddComponentParameter(404, "Placeholder", "Enter a Date");
                builder.AddComponentParameter(405, "ValidateOnInput", true);
                // Callback drops the change arguments. The handler reads both Annotation dates at
                // the moment it is invoked.
                builder.AddComponentParameter(406, "OnChange", Callback<ChangeEventArgs>(() => ValueChangeHandlerDate(Annotation.MinValueDate, Annotation.MaxValueDate)));
                builder.AddComponentParameter(407, "Format", FormatString);
                AddBinding(builder, 408, "Value", Annotation.MinValueDate, value => Annotation.MinValueDate = value, () => Annotation.MinValueDate);
                builder.CloseComponent();
                builder.AddMarkupContent(411, "\r\n                        ");
                builder.OpenElement(412, "div");
                builder.AddAttribute(413, "class", "example-content");
                builder.AddMarkupContent(414, "<label for=\"DateValue2\" class=\"example-label\">Datumswert 2</label>\r\n                            ");
                builder.OpenComponent<SfDatePicker<DateTime?>>(415);
                builder.AddComponentParameter(416, "Placeholder", "Enter a Future Date");
                builder.AddComponentParameter(417, "ValidateOnInput", true);
                builder.AddComponentParameter(418, "OnChange", Callback<ChangeEventArgs>(() => ValueChangeHandlerDate(Annotation.MinValueDate, Annotation.MaxValueDate)));
                builder.AddComponentParameter(419, "Format", FormatString);
                AddBinding(builder, 420, "Value", Annotation.MaxValueDate, value => Annotation.MaxValueDate = value, () => Annotation.MaxValueDate);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(423, "\r\n\r\n                        ");
                AddValidationMessage(builder, 424);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // The numeric branch matches the range section. For example, editing max on a
                // number field sends MinValueint and MaxValueint to ValueChangeHandlerint.
                OpenSectionContainer(builder, 428);
                if (FieldType.ToLower() == "decimal")
                {
                    AddDecimalInput(builder, 434, "MinValue", "Min Value", "Enter a min value", () => ValueChangeHandlerdecimal(Annotation.MinValuedecimal, Annotation.MaxValuedecimal), Annotation.MinValuedecimal, value => Annotation.MinValuedecimal = value, () => Annotation.MinValuedecimal);
                    builder.AddMarkupContent(444, "\r\n                            ");
                    AddDecimalInput(builder, 445, "MaxValue", "Max Value", "Enter a max value", () => ValueChangeHandlerdecimal(Annotation.MinValuedecimal, Annotation.MaxValuedecimal), Annotation.MaxValuedecimal, value => Annotation.MaxValuedecimal = value, () => Annotation.MaxValuedecimal);
                }
                else if (FieldType.ToLower() == "number")
                {
                    AddIntegerInput(builder, 455, "MinValue", "Min Value", "Enter a min value", () => ValueChangeHandlerint(Annotation.MinValueint, Annotation.MaxValueint), Annotation.MinValueint, value => Annotation.MinValueint = value, () => Annotation.MinValueint);
                    builder.AddMarkupContent(464, "\r\n                            ");
                    AddIntegerInput(builder, 465, "MaxValue", "Max Value", "Enter a max value", () => ValueChangeHandlerint(Annotation.MinValueint, Annotation.MaxValueint), Annotation.MaxValueint, value => Annotation.MaxValueint = value, () => Annotation.MaxValueint);
                }
                // The limit checkbox renders even when FieldType is neither decimal nor number.
                AddValueLimitCheckBox(builder, 474);
                builder.AddMarkupContent(482, "\r\n\r\n\r\n                        ");
                AddValidationMessage(builder, 483);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Edits a comparison: the field to compare with and a value whose input follows the
        /// referenced field's type. The field dropdown is shared with the required-if section.
        /// </summary>
        private void BuildCompareSection(RenderTreeBuilder builder)
        {
            OpenSectionContainer(builder, 487);
            builder.OpenElement(493, "div");
            builder.AddAttribute(494, "class", "example-content");
            builder.AddMarkupContent(495, "<label for=\"CompareToField\" class=\"example-label\">zu vergleichendes Feld</label>\r\n                        ");
            AddCompareFieldDropDown(builder, 496);
            builder.CloseElement();
            builder.AddMarkupContent(512, "\r\n                    ");
            builder.OpenElement(513, "div");
            builder.AddAttribute(514, "class", "example-content");
            builder.AddMarkupContent(515, "<label for=\"ConditionText\" class=\"example-label\">Wert </label>");
            // For a date field, renders a picker bound to CompareToValueDate, the empty-value
            // checkbox, the today's-date checkbox and a read-only calculated date.
            if (selectedValidatorFieldTypeForReferencedField == "date")
            {
                builder.OpenComponent<SfDatePicker<DateTime?>>(516);
                builder.AddComponentParameter(517, "Enabled", dateFieldEnabled);
                builder.AddComponentParameter(518, "Placeholder", "Wert");
                builder.AddComponentParameter(519, "FloatLabelType", FloatLabelType.Never);
                builder.AddComponentParameter(520, "ValidateOnInput", true);
                builder.AddComponentParameter(521, "Format", FormatString);
                AddBinding(builder, 522, "Value", Annotation.CompareToValueDate, value => Annotation.CompareToValueDate = value, () => Annotation.CompareToValueDate);
                builder.CloseComponent();
                builder.AddMarkupContent(525, "\r\n                            ");
                AddCheckBox(builder, 526, "leeren Wert verwenden", useEmptyDateTypeCheckboxChange, useEmptyDateType, value => useEmptyDateType = value, () => useEmptyDateType);
                // useTodaysDate is the same Annotation flag the date offset section binds, so a
                // value set in one section is still there when the other one renders.
                AddTodayCheckBox(builder, 532, currentDateCheckedChangedCompare, Annotation.useTodaysDate, value => Annotation.useTodaysDate = value, () => Annotation.useTodaysDate);
                // AddCalculatedDateBox spans 540 to 548, so the next branch's markup starts at
                // 549.
                AddCalculatedDateBox(builder, 540);
            }
            else if (selectedValidatorFieldTypeForReferencedField == "number" || selectedValidatorFieldTypeForReferencedField == "decimal")
            {
                // This break is emitted for both number and decimal, before the type-specific box.
                builder.AddMarkupContent(549, "<br>");
                if (selectedValidatorFieldTypeForReferencedField == "decimal")
                {
                    builder.OpenElement(550, "div");
                    builder.AddAttribute(551, "class", "example-content");
                    // For a decimal field, renders a double box bound to CompareToValuedecimal,
                    // stepping by decimalstep and enabled by decimalFieldEnabled.
                    builder.OpenComponent<SfNumericTextBox<double>>(552);
                    builder.AddComponentParameter(553, "Step", decimalstep);
                    builder.AddComponentParameter(554, "Enabled", decimalFieldEnabled);
                    builder.AddComponentParameter(555, "Placeholder", "Wertdec");
                    builder.AddComponentParameter(556, "FloatLabelType", FloatLabelType.Never);
                    AddBinding(builder, 557, "Value", Annotation.CompareToValuedecimal, value => Annotation.CompareToValuedecimal = value, () => Annotation.CompareToValuedecimal);
                    builder.CloseComponent();
                    builder.AddMarkupContent(560, "\r\n                                    ");
                    AddCheckBox(builder, 561, "leeren Wwert verwenden", useEmptyDecimalTypeCheckboxChange, useEmptyDecimalType, value => useEmptyDecimalType = value, () => useEmptyDecimalType);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(567, "div");
                    builder.AddAttribute(568, "class", "example-content");
                    // For a number field, renders an integer box bound to CompareToValueInt,
                    // enabled by numberFieldEnabled.
                    builder.OpenComponent<SfNumericTextBox<int>>(569);
                    builder.AddComponentParameter(570, "Placeholder", "Wertint");
                    builder.AddComponentParameter(571, "Enabled", numberFieldEnabled);
                    builder.AddComponentParameter(572, "FloatLabelType", FloatLabelType.Never);
                    AddBinding(builder, 573, "Value", Annotation.CompareToValueInt, value => Annotation.CompareToValueInt = value, () => Annotation.CompareToValueInt);
                    builder.CloseComponent();
                    builder.AddMarkupContent(576, "\r\n                                    ");
                    AddCheckBox(builder, 577, "leeren Wert verwenden", useEmptyNumberTypeCheckboxChange, useEmptyNumberType, value => useEmptyNumberType = value, () => useEmptyNumberType);
                    builder.CloseElement();
                }
            }
            else if (selectedValidatorFieldTypeForReferencedField == "selection" || selectedValidatorFieldTypeForReferencedField == "multiselection")
            {
                // Only selection and multiselection reach this dropdown here. SelectYesNo goes to
                // the text box below, unlike in the required-if section.
                AddSelectionListDropDown(builder, 583, Annotation.CompareToValueSelectionString, value => Annotation.CompareToValueSelectionString = value, () => Annotation.CompareToValueSelectionString);
                builder.AddMarkupContent(596, "\r\n                            ");
                AddCheckBox(builder, 597, "leeren Wert verwenden", useEmptySelectionTypeCheckboxChange, useEmptySelectionType, value => useEmptySelectionType = value, () => useEmptySelectionType);
            }
            else
            {
                // Every other referenced type gets a text box bound to CompareToValue.
                builder.OpenComponent<SfTextBox>(603);
                builder.AddComponentParameter(604, "Placeholder", "Wert");
                builder.AddComponentParameter(605, "FloatLabelType", FloatLabelType.Never);
                AddBinding(builder, 606, "Value", Annotation.CompareToValue, value => Annotation.CompareToValue = value, () => Annotation.CompareToValue);
                builder.CloseComponent();
            }
            // Closes the value div, then the three container divs.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a date offset from today out of days, months and years. Each input has its own
        /// change handler, and Enabled follows isCurrentDateInput. A read-only box shows
        /// CalculatedOffsetDateAsString.
        /// </summary>
        private void BuildDateOffsetSection(RenderTreeBuilder builder)
        {
            OpenSectionContainer(builder, 609);
            builder.AddMarkupContent(615, "<label for=\"NoFutureDate\" class=\"example-label\">Datumsreferenz zu heutigem Datum</label>\r\n\r\n                    ");
            // Only the day input gets an ID. For the others, null skips base+3 but keeps the later
            // offsets, so each input still spans base to base+10: 616 to 626 here, with markup at
            // 627.
            AddOffsetInput(builder, 616, "DayInput", "Tage", ValueDayChangeHandler, Annotation.OffsetDays, value => Annotation.OffsetDays = value, () => Annotation.OffsetDays);
            builder.AddMarkupContent(627, "\r\n                    ");
            AddOffsetInput(builder, 628, null, "Monate", ValueMonthChangeHandler, Annotation.OffsetMonths, value => Annotation.OffsetMonths = value, () => Annotation.OffsetMonths);
            builder.AddMarkupContent(638, "\r\n                    ");
            AddOffsetInput(builder, 639, null, "Jahre", ValueYearChangeHandler, Annotation.OffsetYears, value => Annotation.OffsetYears = value, () => Annotation.OffsetYears);
            builder.AddMarkupContent(649, "\r\n\r\n\r\n                    ");
            // The box is read-only, so the user cannot type into it. It shows the Annotation value
            // as of the latest render.
            AddCalculatedDateBox(builder, 650);
            builder.AddMarkupContent(659, "\r\n\r\n                    ");
            // The today's-date checkbox here reports through currentDateCheckedChangedNoFuture but
            // binds the shared useTodaysDate flag.
            AddTodayCheckBox(builder, 660, currentDateCheckedChangedNoFuture, Annotation.useTodaysDate, value => Annotation.useTodaysDate = value, () => Annotation.useTodaysDate);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Stores free-text assembly and class names on Annotation. Nothing in this section checks
        /// their content.
        /// </summary>
        private void BuildCustomSection(RenderTreeBuilder builder)
        {
            OpenSectionContainer(builder, 668);
            builder.OpenElement(674, "div");
            builder.AddAttribute(675, "class", "example-content");
            builder.AddMarkupContent(676, "<label for=\"Assembly\" class=\"example-label\">Assembly</label>\r\n                        ");
            builder.OpenComponent<SfTextBox>(677);
            builder.AddComponentParameter(678, "Placeholder", "Enter a AssemblyName");
            builder.AddComponentParameter(679, "ValidateOnInput", true);
            AddBinding(builder, 680, "Value", Annotation.AssemblyName, value => Annotation.AssemblyName = value, () => Annotation.AssemblyName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(683, "\r\n                    ");
            builder.OpenElement(684, "div");
            builder.AddAttribute(685, "class", "example-content");
            builder.AddMarkupContent(686, "<label for=\"Class\" class=\"example-label\">Klasse</label>\r\n                        ");
            builder.OpenComponent<SfTextBox>(687);
            builder.AddComponentParameter(688, "Placeholder", "Enter a ClassName");
            builder.AddComponentParameter(689, "ValidateOnInput", true);
            AddBinding(builder, 690, "Value", Annotation.ClassName, value => Annotation.ClassName = value, () => Annotation.ClassName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Opens three nested divs (control-section col-lg-12, control-wrapper, form-group) and
        /// leaves them open, so the caller must issue three matching CloseElement calls. It uses
        /// sequence to sequence+5, so the caller's next frame starts at sequence+6.
        /// </summary>
        private static void OpenSectionContainer(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "control-section col-lg-12");
            builder.OpenElement(sequence + 2, "div");
            builder.AddAttribute(sequence + 3, "class", "control-wrapper");
            builder.OpenElement(sequence + 4, "div");
            builder.AddAttribute(sequence + 5, "class", "form-group");
        }

        /// <summary>
        /// Returns a label element as a raw markup string. The arguments are concatenated without
        /// encoding, so only markup-ready text should be passed. Callers here pass constant
        /// strings.
        /// </summary>
        private static string LabelMarkup(string labelFor, string text)
        {
            return "<label for=\"" + labelFor + "\" class=\"example-label\">" + text + "</label>\r\n                                ";
        }

        /// <summary>
        /// Adapts a parameterless action to an EventCallback of any argument type, discarding the
        /// event arguments. This component is the callback's receiver.
        /// </summary>
        private EventCallback<TArgs> Callback<TArgs>(Action action)
        {
            return EventCallback.Factory.Create<TArgs>(this, action);
        }

        /// <summary>
        /// Writes the three parameters that two-way binding expects: name, name plus "Changed" and
        /// name plus "Expression". For "Value" at sequence 9 this gives Value at 9, ValueChanged at
        /// 10 and ValueExpression at 11. The setter only assigns the value, and the expression
        /// identifies the bound member for validation.
        /// </summary>
        private void AddBinding<T>(RenderTreeBuilder builder, int sequence, string name, T value, Action<T> setValue, Expression<Func<T>> valueExpression)
        {
            builder.AddComponentParameter(sequence, name, value);
            builder.AddComponentParameter(sequence + 1, name + "Changed", EventCallback.Factory.Create<T>(this, setValue));
            builder.AddComponentParameter(sequence + 2, name + "Expression", valueExpression);
        }

        /// <summary>
        /// Builds a labelled checkbox with a handler passed under the parameter name onchange and a
        /// two-way Checked binding. It spans sequence to sequence+5.
        /// </summary>
        private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, Action<ChangeEventArgs> onChange, bool isChecked, Action<bool> setChecked, Expression<Func<bool>> checkedExpression)
        {
            builder.OpenComponent<SfCheckBox<bool>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, onChange));
            AddBinding(builder, sequence + 3, "Checked", isChecked, setChecked, checkedExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps the checkbox bound to Annotation.useRangeGreaterOrLessGrenzwerte, with
        /// ValueLimitChange as its handler. It spans sequence to sequence+7.
        /// </summary>
        private void AddValueLimitCheckBox(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "example-content");
            AddCheckBox(builder, sequence + 2, "Grenzwert gültig", ValueLimitChange, Annotation.useRangeGreaterOrLessGrenzwerte, value => Annotation.useRangeGreaterOrLessGrenzwerte = value, () => Annotation.useRangeGreaterOrLessGrenzwerte);
            builder.CloseElement();
        }

        /// <summary>
        /// Uses the same wrapper for a today's-date checkbox. The caller passes the flag and
        /// handler, because each check type keeps its own flag.
        /// </summary>
        private void AddTodayCheckBox(RenderTreeBuilder builder, int sequence, Action<ChangeEventArgs> onChange, bool isChecked, Action<bool> setChecked, Expression<Func<bool>> checkedExpression)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "example-content");
            AddCheckBox(builder, sequence + 2, "Immer aktuelles Datum nutzen", onChange, isChecked, setChecked, checkedExpression);
            builder.CloseElement();
        }

        /// <summary>
        /// Renders a span with id UI_Response that shows errorMessage. Text added with AddContent
        /// is encoded by the renderer, so markup inside the message is displayed literally.
        /// </summary>
        private void AddValidationMessage(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "span");
            builder.AddAttribute(sequence + 1, "class", "validation-message");
            builder.AddAttribute(sequence + 2, "id", "UI_Response");
            builder.AddContent(sequence + 3, errorMessage);
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a read-only text box bound to Annotation.CalculatedOffsetDateAsString. It spans
        /// sequence to sequence+8.
        /// </summary>
        private void AddCalculatedDateBox(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "example-content");
            builder.OpenComponent<SfTextBox>(sequence + 2);
            builder.AddComponentParameter(sequence + 3, "Readonly", true);
            builder.AddComponentParameter(sequence + 4, "Placeholder", "berechnetes Datum");
            builder.AddComponentParameter(sequence + 5, "FloatLabelType", FloatLabelType.Auto);
            AddBinding(builder, sequence + 6, "Value", Annotation.CalculatedOffsetDateAsString, value => Annotation.CalculatedOffsetDateAsString = value, () => Annotation.CalculatedOffsetDateAsString);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds an integer input for one offset unit. A null id omits the ID parameter but leaves
        /// every other offset unchanged, so frame numbers stay stable between renders.
        /// </summary>
        private void AddOffsetInput(RenderTreeBuilder builder, int sequence, string id, string placeholder, Action<ChangeEventArgs> onChange, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "example-content");
            builder.OpenComponent<SfNumericTextBox<int>>(sequence + 2);
            if (id != null)
            {
                builder.AddComponentParameter(sequence + 3, "ID", id);
            }
            builder.AddComponentParameter(sequence + 4, "Enabled", isCurrentDateInput);
            builder.AddComponentParameter(sequence + 5, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, onChange));
            builder.AddComponentParameter(sequence + 6, "Placeholder", placeholder);
            builder.AddComponentParameter(sequence + 7, "FloatLabelType", FloatLabelType.Auto);
            AddBinding(builder, sequence + 8, "Value", value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a labelled double input that steps by decimalstep. A null onChange omits OnChange
        /// and leaves sequence+6 unused. It spans sequence to sequence+9.
        /// </summary>
        private void AddDecimalInput(RenderTreeBuilder builder, int sequence, string labelFor, string labelText, string placeholder, Action onChange, double value, Action<double> setValue, Expression<Func<double>> valueExpression)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "example-content");
            builder.AddMarkupContent(sequence + 2, LabelMarkup(labelFor, labelText));
            builder.OpenComponent<SfNumericTextBox<double>>(sequence + 3);
            builder.AddComponentParameter(sequence + 4, "Step", decimalstep);
            builder.AddComponentParameter(sequence + 5, "Placeholder", placeholder);
            if (onChange != null)
            {
                builder.AddComponentParameter(sequence + 6, "OnChange", Callback<ChangeEventArgs>(onChange));
            }
            AddBinding(builder, sequence + 7, "Value", value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a labelled integer input. A null onChange leaves sequence+5 unused. It spans
        /// sequence to sequence+8.
        /// </summary>
        private void AddIntegerInput(RenderTreeBuilder builder, int sequence, string labelFor, string labelText, string placeholder, Action onChange, int value, Action<int> setValue, Expression<Func<int>> valueExpression)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "example-content");
            builder.AddMarkupContent(sequence + 2, LabelMarkup(labelFor, labelText));
            builder.OpenComponent<SfNumericTextBox<int>>(sequence + 3);
            builder.AddComponentParameter(sequence + 4, "Placeholder", placeholder);
            if (onChange != null)
            {
                builder.AddComponentParameter(sequence + 5, "OnChange", Callback<ChangeEventArgs>(onChange));
            }
            AddBinding(builder, sequence + 6, "Value", value, setValue, valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds a field picker over FieldListForDropDown that stores a FieldItem's Id in
        /// Annotation.CompareToField. Both the shown text and the stored value are Id. It spans
        /// sequence to sequence+9.
        /// </summary>
        private void AddCompareFieldDropDown(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenComponent<SfDropDownList<string, FieldItem>>(sequence);
            builder.AddComponentParameter(sequence + 1, "ID", "FormFields");
            builder.AddComponentParameter(sequence + 2, "DataSource", FieldListForDropDown);
            builder.AddComponentParameter(sequence + 3, "FloatLabelType", FloatLabelType.Never);
            builder.AddComponentParameter(sequence + 4, "Placeholder", "Bitte auswählen");
            AddBinding(builder, sequence + 5, "Value", Annotation.CompareToField, value => Annotation.CompareToField = value, () => Annotation.CompareToField);
            // Numbering inside the ChildContent fragment restarts at 0, because the fragment is
            // rendered by its own builder.
            builder.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddComponentParameter(1, "Text", "Id");
                content.AddComponentParameter(2, "Value", "Id");
                content.CloseComponent();
                content.AddMarkupContent(3, "\r\n\r\n                            ");
                content.OpenComponent<DropDownListEvents<string, FieldItem>>(4);
                // OnSelectFieldNameChange runs on every new field choice, alongside the
                // CompareToField binding.
                content.AddComponentParameter(5, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, FieldItem>>(this, OnSelectFieldNameChange));
                content.CloseComponent();
            }));
            // Assigns selFieldDDL after render, overwriting any earlier capture from the other
            // section.
            builder.AddComponentReferenceCapture(sequence + 9, component => selFieldDDL = (SfDropDownList<string, FieldItem>)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a dropdown over ListItemsForField. Text and value are both
        /// FormSelectionListItemText, so the stored value is the item's visible text. Enabled
        /// follows selectionFieldEnabled. It spans sequence to sequence+9.
        /// </summary>
        private void AddSelectionListDropDown(RenderTreeBuilder builder, int sequence, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<SfDropDownList<string, FormSelectionListItem>>(sequence);
            builder.AddComponentParameter(sequence + 1, "ID", "SelectionList");
            builder.AddComponentParameter(sequence + 2, "DataSource", ListItemsForField);
            builder.AddComponentParameter(sequence + 3, "Enabled", selectionFieldEnabled);
            builder.AddComponentParameter(sequence + 4, "FloatLabelType", FloatLabelType.Never);
            builder.AddComponentParameter(sequence + 5, "Placeholder", "Bitte auswählen");
            AddBinding(builder, sequence + 6, "Value", value, setValue, valueExpression);
            builder.AddAttribute(sequence + 9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<DropDownListFieldSettings>(0);
                content.AddComponentParameter(1, "Text", "FormSelectionListItemText");
                content.AddComponentParameter(2, "Value", "FormSelectionListItemText");
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
