/*
 * Backs the grid page of user account types, whose rows come from the base grid class; before a
 * save it numbers an added row, then hands every begun action on to the base class.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Grids;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserAccounts
{
    public class UserAccountTypesBase : EntityGridBase<UserAccountType>
    {
        protected IEnumerable<UserAccountType> AllUserAccountTypes => Rows;

        protected List<string> ToolbarItems { get; } = new() { "Add", "Edit", "Delete", "Update", "Cancel" };

        protected SfGrid<UserAccountType> useraccounttypegrid;

        /// <summary>
        /// The table does not number its rows, so a new account type takes the next free id.
        /// </summary>
        protected Task ActionBegin(ActionEventArgs<UserAccountType> args)
        {
            // Ids 1, 4 and 7 give a new type 8; with no rows, DefaultIfEmpty yields 0, so the
            // first gets 1. Edits keep their id.
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Save && args.Action == "Add")
                args.Data.Id = Rows.Select(t => t.Id).DefaultIfEmpty().Max() + 1;
            return WriteChange(args);
        }

        protected Task ActionComplete(ActionEventArgs<UserAccountType> args) => ReadAgain(args);
    }
}
