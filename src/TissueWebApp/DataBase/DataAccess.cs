using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace Tissue.BusinessLogic.Classes
{
    /// <summary>
    /// A unit of work on the main database: changed rows are handed to DataWithChangeRequest and
    /// written together by SubmitChanges. The context reads its connection from appsettings.json.
    /// </summary>
    public class DataAccess
    {
        private readonly ILogger _signalOutput;

        public DataAccess(IConfiguration configuration, ILogger signalOutput)
        {
            _signalOutput = signalOutput;
            DataWithChangeRequest = new ChangeRequest(new CorneaBankDb1Context());
        }

        public ChangeRequest DataWithChangeRequest { get; }

        public void SubmitChanges()
        {
            int count = DataWithChangeRequest.Context.SaveChanges();
            _signalOutput?.LogInformation("{Count} changed rows saved", count);
        }
    }

    public class ChangeRequest
    {
        internal ChangeRequest(CorneaBankDb1Context context) => Context = context;

        internal CorneaBankDb1Context Context { get; }

        public DateTime GetUTCTime => DateTime.UtcNow;

        /// <summary>The row is written as a whole by the next SubmitChanges.</summary>
        public void AppendUpdate(object row) => Context.Update(row);

        /// <summary>Reads the row's stored values into it again.</summary>
        public void Refresh(object row) => Context.Entry(row).Reload();
    }
}
