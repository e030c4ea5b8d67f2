using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// The form types. The table does not number them (FormTypeId is not generated), so a new form
    /// type takes the next free id.
    /// </summary>
    public class FormTypeManagement : EntityManagement<FormType>
    {
        public FormTypeManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public void AddWithNextId(FormType formType)
        {
            formType.FormTypeId = (thisdbContext.FormTypes.Max(f => (int?)f.FormTypeId) ?? 0) + 1;
            Add(formType);
        }

        public FormType GetFormType(int formTypeId)
        {
            return thisdbContext.FormTypes.Where(ft => ft.FormTypeId == formTypeId).FirstOrDefault();
        }
    }

    /// <summary>
    /// The selection lists and their items. A new list gets its GUID here (the table gives it none);
    /// a list is deleted together with its items.
    /// </summary>
    public class FormSelectionListManagement : EntityManagement<FormSelectionList>
    {
        public FormSelectionListManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        public void AddWithGuid(FormSelectionList list)
        {
            list.FormSelectionListGuid = Guid.NewGuid();
            Add(list);
        }

        public List<FormSelectionListItem> RetrieveItems()
        {
            return thisdbContext.FormSelectionListItems.AsNoTracking().ToList();
        }

        public void DeleteWithItems(FormSelectionList list)
        {
            thisdbContext.ChangeTracker.Clear();
            thisdbContext.FormSelectionListItems.RemoveRange(thisdbContext.FormSelectionListItems.Where(i => i.FormSelectionListId == list.Id));
            thisdbContext.FormSelectionLists.Remove(thisdbContext.FormSelectionLists.Find(list.Id));
            SaveDbChanges("FormSelectionList Deleted", 0);
        }

        public void SaveItem(FormSelectionListItem item, EntityState state)
        {
            thisdbContext.ChangeTracker.Clear();
            item.FormSelectionList = null;
            thisdbContext.Entry(item).State = state;
            SaveDbChanges("FormSelectionListItem " + state, 0);
        }
    }

    public class FormSelectionListItemManagement : EntityManagement<FormSelectionListItem>
    {
        public FormSelectionListItemManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }
    }
}
