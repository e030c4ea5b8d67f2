/*
 * Numbered codes for validator kinds and the level, record, form or data point, that an edit check
 * is assigned to.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    public enum DataInputValidators
    {
        Required = 1,       // Pflichtfeld
        RequiredIf = 2,
        Range = 3,
        GreaterThan = 4,
        LessThan = 5,
        Between = 6,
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
}
