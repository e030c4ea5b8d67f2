/*
 * Pairs a boolean outcome with an error message array, which stays null until assigned.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.Logic
{
    public class ValidationResult
    {
        public bool Result { get; set; }
        public string[] ErrorMessages { get; set; }
    }
}
