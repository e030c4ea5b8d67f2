using Bunit;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement;

namespace TissueServer.Tests;

[Collection("db")]
public class SupplyTests
{
    private static SuppliesManagement Supplies() => new(DatabaseFixture.Accessor());

    [Fact]
    public void CompanyIsAddedInTheDialogAndItsProductsShowWhenSelected()
    {
        var page = WebContext.New().Render<SupplyBasedataComponent>();
        page.Find("#Grid_add").Click();
        page.Find("#tbCompanyName").Input("Test Pharma");
        page.Find(".sf-edit-save").Click();

        var company = Supplies().RetrieveCompanies().Single(c => c.SuppliesCompanyName == "Test Pharma");
        Assert.Equal(1, company.SuppliesCompanyType);
        var type = new SuppliesType { SuppliesTypeDisplayName = "Medium" };
        Supplies().Add(type);
        Supplies().Add(new SuppliesCatalog { Manufacturer = company.SuppliesCompanyId, ProductType = type.SuppliesTypeId, ProductName = "Optisol" });
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Test Pharma")).Click();
        Assert.Contains("Optisol", page.Markup);
    }

    [Fact]
    public void ProductAndLotAreSavedAndReadBackWithTheirDisplayTexts()
    {
        var (lot, _) = NewLot("Kanüle", 5);
        var read = Supplies().RetrieveInventories().Single(i => i.Id == lot.Id);
        Assert.Equal(("Kanüle", "Nadeln", 5), (read.ProductNameDisplayText, read.FilterCatalogToProductTypeReferenceDisplayText, read.QuantityAvailable));
    }

    [Fact]
    public void MovementLowersTheLotAndDeletingItRestoresIt_AboveStockIsRefused()
    {
        var (lot, s) = NewLot("Spritze", 4);
        Assert.False(s.AddTransaction(new SuppliesTransaction { InventoryId = lot.Id, Quantity = 5, Reason = 1 }));
        var movement = new SuppliesTransaction { InventoryId = lot.Id, Quantity = 3, Reason = 1 };
        Assert.True(s.AddTransaction(movement));
        Assert.Equal(1, Available(lot.Id));
        s.DeleteTransaction(movement);
        Assert.Equal(4, Available(lot.Id));
    }

    private static int Available(int lotId) => Supplies().RetrieveInventories().Single(i => i.Id == lotId).QuantityAvailable;

    private static (SuppliesInventory, SuppliesManagement) NewLot(string product, int units)
    {
        var s = Supplies();
        var company = new SuppliesCompany { SuppliesCompanyName = "Lot " + product, SuppliesCompanyType = 3 };
        var type = new SuppliesType { SuppliesTypeDisplayName = "Nadeln" };
        s.Add(company);
        s.Add(type);
        var catalog = new SuppliesCatalog { Manufacturer = company.SuppliesCompanyId, ProductType = type.SuppliesTypeId, ProductName = product };
        s.Add(catalog);
        var lot = new SuppliesInventory { CatalogId = catalog.CatalogId, NumberOfUnits = units, QuantityAvailable = units, LotNumber = "L1", DateOfDelivery = DateOnly.FromDateTime(DateTime.Today) };
        s.Add(lot);
        return (lot, s);
    }
}
