using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using Syncfusion.Blazor.Grids;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    /// <summary>
    /// A page whose grid lists the rows of one table and writes the grid's saves and deletes back to
    /// it: before the grid changes its rows, the table is changed; afterwards the rows are read again.
    /// </summary>
    public class EntityGridBase<T> : ComponentBase where T : class
    {
        [Inject]
        protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected List<T> Rows { get; set; }

        protected EntityManagement<T> Management { get; set; }

        protected override void OnInitialized()
        {
            Management ??= new EntityManagement<T>(HttpContextAccessor);
            Rows = Management.RetrieveAll();
        }

        protected Task WriteChange(ActionEventArgs<T> args)
        {
            if (args.RequestType == GridAction.Save && args.Action == "Add")
                Management.Add(args.Data);
            else if (args.RequestType == GridAction.Save)
                Management.Update(args.Data);
            else if (args.RequestType == GridAction.Delete)
                Management.Delete(args.Data);
            return Task.CompletedTask;
        }

        protected Task ReadAgain(ActionEventArgs<T> args)
        {
            if (args.RequestType is GridAction.Save or GridAction.Delete)
                Rows = Management.RetrieveAll();
            return Task.CompletedTask;
        }
    }
}
