/*
 * Plain data classes for the edit-check pages, holding only auto-properties with no logic, so any
 * validation, conversion or linking of values happens in the code that fills and reads them.
 * Annotation is the largest: it carries one condition's operator, value, comparison and range
 * settings in several typed forms side by side.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic;
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.EditChecks
{
    public class EnumDataInputValidator
    {
        public int EnumId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Nullable, so an entry can exist with no DataInputValidators value set; readers must
        /// check HasValue before using it.
        /// </summary>
        public DataInputValidators? DataInputValidator { get; set; }
        
    }

    public class EditCheckAssignmentType
    {
        public int Id { get; set; }

        public string Name { get; set; }

    }
    public class FieldName
    {
        public string Type { get; set; }
        public string Id { get; set; }
    }

    // Model class for Annotations
    public class Annotation
    {
        /// <summary>
        /// Starts as an empty OperatorItem, so a new Annotation never has a null Operator, though
        /// its Value and ValueEscaped start as null.
        /// </summary>
        public OperatorItem Operator { get; set; } = new OperatorItem();
        public bool RequiredValue { get; set; }
        public string Config { get; set; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string ConditionText { get; set; }

        public DateTime? ReferenceValue { get; set; }


        public string CalculatedOffsetDateAsString { get; set; }
        public bool useTodaysDate { get; set; }
        public bool useTodaysDateGreaterThan { get; set; }

        public bool useTodaysDateLessThan { get; set; }

        public int OffsetDays { get; set; }

        public int OffsetMonths { get; set; }

        public int OffsetYears { get; set; }


        /// <summary>
        /// Nullable dates stay null until set, unlike the int and double properties below, which
        /// default to 0 and so cannot tell unset from zero.
        /// </summary>
        public DateTime? MinValueDate { get; set; }

        public DateTime? MaxValueDate { get; set; }

        public DateTime? ConditionValueDate { get; set; }

        public int ConditionValueInt { get; set; }

        public double ConditionValuedecimal { get; set; }

        public string ConditionValueSelectionString { get; set; }
        /// <summary>
        /// The condition, comparison and range values each appear in several typed forms; nothing
        /// here keeps these copies in agreement.
        /// </summary>
        public string ConditionValue { get; set; }

        public string CompareToField { get; set; }

        public DateTime? CompareToValueDate { get; set; }

        public int CompareToValueInt { get; set; }
        public string CompareToValue { get; set; }

        public double CompareToValuedecimal { get; set; }

        public string CompareToValueSelectionString { get; set; }

        public double MinValuedecimal { get; set; }
        public double MaxValuedecimal { get; set; }

        public int MinValueint { get; set; }
        public int MaxValueint { get; set; }
        public string MinValue { get; set; }
        public string MaxValue { get; set; }

        public string selectedField { get; set; }
        public bool useRangeGreaterOrLessGrenzwerte { get; set; }
        public bool isRequiredIfExclusive { get; set; }
    }
    public class OperatorItem
    {
        public string ValueEscaped { get; set; }
        public string Value { get; set; }
    }

    public class FieldItem
    {
        public string Id { get; set; }
        public string FieldType { get; set; }
    }

    public class SelectionListItem
    {
        /// <summary>
        /// Defaults to 0, so an unset value and a zero value look the same.
        /// </summary>
        public int FormSelectionListItemValue { get; set; }
        public string FormSelectionListItemText { get; set; }
    }
}
