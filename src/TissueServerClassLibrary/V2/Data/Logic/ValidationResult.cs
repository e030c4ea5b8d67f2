/*
 * Plain data holder carrying a boolean outcome and an array of error message strings.
 */
namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Logic
{
    public class ValidationResult
    {
        public bool Result { get; set; }
        public string[] ErrorMessages { get; set; }
        
        /// <summary>
        /// Result starts false and ErrorMessages stays null until assigned.
        /// </summary>
        public ValidationResult()
        {

        }
    }
}
