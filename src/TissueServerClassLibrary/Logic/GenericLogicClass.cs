using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Logic
{
    /// <summary>
    /// Base of the factory-based logic classes: one context from the factory for the object's lifetime.
    /// </summary>
    public class GenericLogicClass
    {
        protected CorneaBankDb1Context _dbContext;

        public GenericLogicClass(IDbContextFactory<CorneaBankDb1Context> dbContextFactory, ILogger logger)
        {
            _dbContext = dbContextFactory.CreateDbContext();
        }
    }
}
