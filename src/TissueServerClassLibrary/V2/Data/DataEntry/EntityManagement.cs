using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// Lists, adds, updates and deletes the rows of one table. Rows are read untracked, so a row
    /// edited on a page is written back as a whole.
    /// </summary>
    public class EntityManagement<T> : TissueManagementBaseClass where T : class
    {
        public EntityManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public List<T> RetrieveAll()
        {
            return thisdbContext.Set<T>().AsNoTracking().ToList();
        }

        public void Add(T entity) => Save(entity, EntityState.Added);

        public void Update(T entity) => Save(entity, EntityState.Modified);

        public void Delete(T entity) => Save(entity, EntityState.Deleted);

        private void Save(T entity, EntityState state)
        {
            thisdbContext.ChangeTracker.Clear();
            thisdbContext.Entry(entity).State = state;
            SaveDbChanges(typeof(T).Name + " " + state, 0);
        }
    }

    public class SettingsManagement : EntityManagement<TissueServerDataAccess.Models.SettingsSystem>
    {
        public SettingsManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }
    }
}
