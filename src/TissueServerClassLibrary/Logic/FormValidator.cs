/*
 * Numbered codes for validator kinds, edit-check targets and request modes.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic
{
    public enum DataInputValidators
    {
        Required = 1,       // Pflichtfeld
        RequiredIf = 2,
        Range = 3,
        GreaterThan = 4,
        LessThan = 5,
        Between = 6,
        /// <summary>
        /// Compare follows Between = 6 implicitly, so Compare is 7 and NoFutureDate 8.
        /// </summary>
        Compare,
        NoFutureDate,
        Custom = 1000,
    }

    public enum EditCheckAssignmentType
    {
        Record = 1,
        Form = 2,
        DataPoint = 3
    }

    public enum RequestMode : int
    {
        RawData = 0,
        CompleteQuestionSet = 1
    }
}
