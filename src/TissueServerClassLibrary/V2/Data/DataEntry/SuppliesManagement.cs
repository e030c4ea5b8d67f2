/*
 * Reads and writes the supply tables for the grids and keeps the inventory lots' available
 * quantities in step with the stock movements. The Retrieve methods build on one another: catalogs
 * take names from companies and types, lots from catalogs, movements from lots. Each level loads
 * the whole level beneath it again. Writes clear the change tracker and attach the passed object
 * with an explicit state, so callers hand in detached objects. Generic writes go through Save,
 * which stamps audit columns by property name; movements go through SaveTransaction, which first
 * adjusts their lot.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.BaseClass;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry
{
    /// <summary>
    /// The supply tables: companies, product types, the catalogue, the inventory lots and the stock
    /// movements. Rows are read untracked, with the display texts the grids show filled in, and
    /// written back as a whole. A movement takes its quantity out of its lot's available quantity.
    /// </summary>
    public class SuppliesManagement : TissueManagementBaseClass
    {
        public SuppliesManagement(IHttpContextAccessor accessor) : base(accessor)
        {

        }

        /// <summary>
        /// Untracked, so returned objects can be edited freely; the write methods attach them
        /// again.
        /// </summary>
        public List<SuppliesCompany> RetrieveCompanies() => thisdbContext.SuppliesCompanies.AsNoTracking().OrderBy(c => c.SuppliesCompanyName).ToList();

        public List<SuppliesType> RetrieveTypes()
        {
            var types = thisdbContext.SuppliesTypes.AsNoTracking().OrderBy(t => t.SuppliesTypeDisplayName).ToList();
            // A type is its own product-type filter value, so the filter column shows its display
            // name.
            types.ForEach(t => t.FilterCatalogToProductTypeReferenceDisplayText = t.SuppliesTypeDisplayName);
            return types;
        }

        public List<SuppliesCatalog> RetrieveCatalogs()
        {
            var companies = RetrieveCompanies().ToDictionary(c => c.SuppliesCompanyId, c => c.SuppliesCompanyName);
            var types = RetrieveTypes().ToDictionary(t => t.SuppliesTypeId, t => t.SuppliesTypeDisplayName);
            var catalogs = thisdbContext.SuppliesCatalogs.AsNoTracking().OrderBy(c => c.ProductName).ToList();
            foreach (var c in catalogs)
            {
                // GetValueOrDefault leaves the text null when the referenced company or type is
                // missing, instead of throwing.
                c.FilterCatalogManufacturerDisplayText = companies.GetValueOrDefault(c.Manufacturer);
                c.FilterCatalogSupplierDisplayText = c.Supplier == null ? null : companies.GetValueOrDefault(c.Supplier.Value);
                c.FilterCatalogToProductTypeReference = c.ProductType;
                c.FilterCatalogToProductTypeReferenceDisplayText = c.FilterCatalogProductTypeDisplayText = types.GetValueOrDefault(c.ProductType);
            }
            return catalogs;
        }

        public List<SuppliesInventory> RetrieveInventories()
        {
            // Lots whose catalog entry is missing are still returned, only without display texts.
            var catalogs = RetrieveCatalogs().ToDictionary(c => c.CatalogId);
            var lots = thisdbContext.SuppliesInventories.AsNoTracking().OrderBy(i => i.DateOfDelivery).ToList();
            foreach (var lot in lots)
            {
                if (!catalogs.TryGetValue(lot.CatalogId, out var catalog)) continue;
                lot.ProductNameDisplayText = lot.InventoryProductReferenceDisplayText = catalog.ProductName;
                lot.FilterCatalogToProductTypeReference = catalog.ProductType;
                lot.FilterCatalogToProductTypeReferenceDisplayText = catalog.FilterCatalogToProductTypeReferenceDisplayText;
                // The lot number when there is one, otherwise the serial number.
                lot.InventoryProductReferenceLotNr = string.IsNullOrEmpty(lot.LotNumber) ? lot.SerialNumber : lot.LotNumber;
                lot.InventoryProductGuid = catalog.ProductGuid;
            }
            return lots;
        }

        public List<SuppliesTransaction> RetrieveTransactions()
        {
            var lots = RetrieveInventories().ToDictionary(i => i.Id);
            var movements = thisdbContext.SuppliesTransactions.AsNoTracking().OrderByDescending(t => t.Timestamp).ToList();
            foreach (var t in movements)
            {
                // Set before the lot check, so movements without a lot still carry the form
                // reference as text.
                t.inventoryReferenceFormGuid = t.ReferenceForm?.ToString();
                if (t.InventoryId == null || !lots.TryGetValue(t.InventoryId.Value, out var lot)) continue;
                t.InventoryProductReferenceDisplayText = lot.ProductNameDisplayText;
                t.InventoryProductReferenceLotNr = lot.InventoryProductReferenceLotNr;
                t.FilterCatalogToProductTypeReferenceDisplayText = lot.FilterCatalogToProductTypeReferenceDisplayText;
            }
            return movements;
        }

        public Dictionary<int, string> RetrieveLogonNames() => thisdbContext.UserAccounts.AsNoTracking().ToDictionary(u => u.Id, u => u.LogonName);

        /// <summary>
        /// Add, Update and Delete accept any entity of the context; its runtime type decides the
        /// table.
        /// </summary>
        public void Add(object entity) => Save(entity, EntityState.Added);

        public void Update(object entity) => Save(entity, EntityState.Modified);

        public void Delete(object entity) => Save(entity, EntityState.Deleted);

        /// <summary>
        /// Saves a new movement and lowers its lot's available quantity by the movement's quantity;
        /// false (nothing saved) when the lot has less than that in stock.
        /// </summary>
        public bool AddTransaction(SuppliesTransaction movement) => SaveTransaction(movement, EntityState.Added, movement.Quantity);

        /// <summary>Saves a changed movement; the lot gets back the old quantity and gives the new one.</summary>
        public bool UpdateTransaction(SuppliesTransaction movement)
        {
            // Reads the stored quantity before SaveTransaction clears the tracker, and passes on
            // the difference. For example, stored 5 and new 8 takes 3 more from the lot, while new
            // 2 gives 3 back. First throws when the movement does not exist.
            int old = thisdbContext.SuppliesTransactions.AsNoTracking().Where(t => t.TransactionId == movement.TransactionId).Select(t => t.Quantity).First();
            return SaveTransaction(movement, EntityState.Modified, movement.Quantity - old);
        }

        /// <summary>Deletes a movement and gives its quantity back to its lot.</summary>
        public void DeleteTransaction(SuppliesTransaction movement) => SaveTransaction(movement, EntityState.Deleted, -movement.Quantity);

        private bool SaveTransaction(SuppliesTransaction movement, EntityState state, int taken)
        {
            // Clearing drops any tracked copy of the movement or lot, so attaching the caller's
            // object below does not collide with an instance already tracked.
            thisdbContext.ChangeTracker.Clear();
            var lot = thisdbContext.SuppliesInventories.Find(movement.InventoryId);
            if (lot != null)
            {
                // Only a positive amount can exceed the stock. For example, with 4 available,
                // taking 5 returns false without saving, and taking 4 leaves 0. When no lot is
                // found, the check is skipped and the movement is still saved.
                if (taken > lot.QuantityAvailable) return false;
                lot.QuantityAvailable -= taken;
                lot.TimestampOfLastChange = DateTime.Now;
            }
            var user = GetCurrentUser();
            if (state == EntityState.Added) { movement.CreatedBy = user; movement.Timestamp = DateTime.Now; }
            movement.EditedBy = user;
            movement.TimestampOfModification = DateTime.Now;
            // Without the navigation, only InventoryId links the movement to its lot, so a lot
            // object the caller holds is not added beside the one loaded by Find.
            movement.Inventory = null;
            thisdbContext.Entry(movement).State = state;
            SaveDbChanges("SuppliesTransaction " + state, 0);
            return true;
        }

        private void Save(object entity, EntityState state)
        {
            thisdbContext.ChangeTracker.Clear();
            var entry = thisdbContext.Entry(entity);
            entry.State = state;
            var user = GetCurrentUser();
            foreach (var p in entry.Properties)
            {
                var name = p.Metadata.Name;
                // Audit columns are found by name, so this serves every supply entity: creation
                // columns only on insert, change columns on every write, including deletes.
                if (state == EntityState.Added && name is "TimestampOfCreation") p.CurrentValue = DateTime.Now;
                if (state == EntityState.Added && name is "CreatedBy") p.CurrentValue = user;
                if (name is "TimestampOfLastChange") p.CurrentValue = DateTime.Now;
                if (name is "ModifiedBy") p.CurrentValue = user;
                // Every Guid property still empty on insert gets a fresh value.
                if (state == EntityState.Added && p.CurrentValue is Guid g && g == Guid.Empty) p.CurrentValue = Guid.NewGuid();
            }
            SaveDbChanges(entity.GetType().Name + " " + state, 0);
        }
    }
}
