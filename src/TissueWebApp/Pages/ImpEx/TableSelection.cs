/*
 * Pairs an integer Id with a TableName string in a mutable class.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.ImpEx
{
    public class TableSelection
    {
        public int Id { get; set; }
        public string TableName { get; set; }
    }
}
