/*
 * Integration tests that render the supply management Blazor pages with bUnit against a shared
 * database, drive their grid dialogs by clicking, typing and choosing options, then read the
 * stored rows back through SuppliesManagement or the EF contexts. The private helpers at the end
 * seed companies, types, catalog products and lots directly, so each test works on rows with its
 * own names. Lookups use Single on those names, so a name reused across tests would make them
 * fail.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.Tissue.TissueServer.TissueWebApp.Pages.SupplyManagement;

namespace TissueServer.Tests;

/// <summary>
/// xUnit runs tests of the same collection one after another, so tests in the "db" collection do
/// not run in parallel against the shared database.
/// </summary>
[Collection("db")]
public class SupplyTests
{
    /// <summary>
    /// Each call builds a new SuppliesManagement, so no instance is shared between the steps of a
    /// test.
    /// </summary>
    private static SuppliesManagement Supplies() => new(DatabaseFixture.Accessor());

    /// <summary>
    /// Finds the select at position index among the matches of the selector, takes the option whose
    /// text equals text exactly, and fires a change with that option's value attribute; First
    /// throws when no option matches, which fails the test.
    /// </summary>
    private static void Choose<T>(IRenderedComponent<T> page, string select, string text, int index = 0) where T : IComponent =>
        page.FindAll(select)[index].Change(page.FindAll(select)[index].QuerySelectorAll("option").First(o => o.TextContent == text).GetAttribute("value"));

    [Fact]
    public void CompanyIsAddedInTheDialogAndItsProductsShowWhenSelected()
    {
        var page = WebContext.New().Render<SupplyBasedataComponent>();
        page.Find("#Grid_add").Click();
        page.Find("#tbCompanyName").Input("Test Pharma");
        page.Find(".sf-edit-save").Click();

        var company = Supplies().RetrieveCompanies().Single(c => c.SuppliesCompanyName == "Test Pharma");
        // The dialog stores type 1, while CompanyAndType seeds type 3.
        Assert.Equal(1, company.SuppliesCompanyType);
        // The search must leave exactly one row, and that row must show the name.
        page.Find("input.sf-grid-search").Change("Test Pharma");
        Assert.Contains("Test Pharma", Assert.Single(page.FindAll("tr.sf-row")).TextContent);
        var type = new SuppliesType { SuppliesTypeDisplayName = "Medium" };
        // The next line relies on Add having set SuppliesTypeId on this instance.
        Supplies().Add(type);
        Supplies().Add(new SuppliesCatalog { Manufacturer = company.SuppliesCompanyId, ProductType = type.SuppliesTypeId, ProductName = "Optisol" });
        // The catalog row did not exist when the page rendered, so Optisol can only appear if the
        // product list reflects data present when the row is selected.
        page.FindAll("tr.sf-row").First(r => r.TextContent.Contains("Test Pharma")).Click();
        Assert.Contains("Optisol", page.Markup);
    }

    [Fact]
    public void ProductIsSavedInTheCatalogueDialogAndReadBackWithItsNames()
    {
        CompanyAndType("Katalog AG", "Schalen");
        var page = WebContext.New().Render<SupplyCatalogEditorComponent>();
        page.Find("#Grid_add").Click();
        Choose(page, "#CompanyListAdd", "Katalog AG");
        // Two inputs share this id; the first takes the product name and the second, used below,
        // takes the SKU.
        page.FindAll("#ProductNameTB")[0].Input("Petrischale");
        Choose(page, "#TypeList", "Schalen");
        page.FindAll("#ProductNameTB")[1].Input("SKU-7");
        page.Find(".sf-edit-save").Click();

        var read = Supplies().RetrieveCatalogs().Single(c => c.ProductName == "Petrischale");
        Assert.Equal(("Katalog AG", "Schalen", "SKU-7"), (read.FilterCatalogManufacturerDisplayText, read.FilterCatalogProductTypeDisplayText, read.SupplierSku));
    }

    [Fact]
    public void LotIsSavedInTheInventoryDialogAndReadBack()
    {
        var catalog = NewProduct("Pinzette");
        var page = WebContext.New().Render<SupplyInventoryMenuComponent>();
        page.Find("#InventarGrid_add").Click();
        Choose(page, "#CompanyEditList", "Firma Pinzette");
        Choose(page, "#CatalogEditList", "Pinzette");
        // Sets the first two number inputs of the dialog to 6; the assertion below expects
        // QuantityAvailable to be 6.
        for (int i = 0; i < 2; i++) page.FindAll(".sf-grid-dialog input[type=number]")[i].Change("6");
        page.Find("#LotNrTB").Input("L-77");
        page.Find(".sf-edit-save").Click();

        var read = Supplies().RetrieveInventories().Single(l => l.CatalogId == catalog.CatalogId);
        // "Instrumente" comes from NewProduct, which picks that type only for "Pinzette".
        Assert.Equal(("Pinzette", "Instrumente", 6, "L-77"), (read.ProductNameDisplayText, read.FilterCatalogToProductTypeReferenceDisplayText, read.QuantityAvailable, read.LotNumber));
    }

    [Fact]
    public void MovementLowersTheLotAndDeletingItRestoresIt_AboveStockIsRefused()
    {
        var lot = NewLot("Spritze", 4);
        var page = WebContext.New().Render<SupplyTransactionsComponent>();
        void Move(int amount)
        {
            page.Find("#Grid_add").Click();
            // The option text joins product, lot number and available count, here "Spritze", "L1"
            // and 4 from NewLot.
            Choose(page, ".sf-grid-dialog select", "Spritze L1 (4)");
            Choose(page, ".sf-grid-dialog select", "SuppliesPageTXreasonConsumed", 1);
            page.Find("#AmountUsedField").Change(amount.ToString());
            page.Find(".sf-edit-save").Click();
        }

        // 5 exceeds the 4 available, so the save is refused, stock stays 4 and the open dialog has
        // to be cancelled.
        Move(5);
        Assert.Contains("SuppliesPageTXAmountTooHigh", page.Find(".sf-grid-dialog").TextContent);
        Assert.Equal(4, Available(lot.Id));
        page.Find(".sf-edit-cancel").Click();
        // 4 minus 3 leaves 1; deleting this same-day movement afterwards brings the lot back to 4.
        Move(3);
        Assert.Equal(1, Available(lot.Id));
        WebContext.Row(page, "Spritze").Click();
        page.Find("#Loeschen").Click();
        page.FindAll("button").First(b => b.TextContent == "Ok").Click();
        Assert.Equal(4, Available(lot.Id));
    }

    [Theory]
    [InlineData(false, "SuppliesPageTXDeleteNoSelectionText")]
    [InlineData(true, "SuppliesPageTXDeleteDateErrorText")]
    public void DeleteIsRefusedWithoutASelectionOrForAMovementNotOfToday(bool selectOld, string message)
    {
        var lot = NewLot("Tupfer", 4);
        var movement = new SuppliesTransaction { InventoryId = lot.Id, Quantity = 1, Reason = 1 };
        Supplies().AddTransaction(movement);
        // ExecuteUpdate moves the stored timestamp to yesterday directly in the database.
        using (var db = new CorneaBankDb1Context())
            db.SuppliesTransactions.Where(t => t.TransactionId == movement.TransactionId).ExecuteUpdate(s => s.SetProperty(t => t.Timestamp, DateTime.Today.AddDays(-1)));
        var page = WebContext.New().Render<SupplyTransactionsComponent>();
        if (selectOld) WebContext.Row(page, "Tupfer").Click();
        page.Find("#Loeschen").Click();

        Assert.Contains(message, page.Markup);
        // AddTransaction took 1 from the 4 units, and the refused delete leaves 3.
        Assert.Equal(3, Available(lot.Id));
    }

    [Fact]
    public void AuditEntryHasTheSupplyModuleAndItsDetailsOnce()
    {
        CompanyAndType("Audit GmbH", "Kanülen");
        var page = WebContext.New().Render<SupplyBasedataComponent>();
        WebContext.Row(page, "Audit GmbH").Click();

        var entry = new CorneaDb01AuditContext().AuditLogs.Single(a => a.EventData.Contains("Audit GmbH"));
        // Splitting on the name gives one more part than there are occurrences; for example "a
        // Audit GmbH b" gives two parts, one after Skip(1), so the name appears exactly once.
        Assert.Single(entry.EventData.Split("Audit GmbH").Skip(1));
        Assert.Equal(new CorneaBankDb1Context().ProgramModules.Single(m => m.ModuleName == "SuppliesManagement").Id, entry.ModuleId);
    }

    private static int Available(int lotId) => Supplies().RetrieveInventories().Single(i => i.Id == lotId).QuantityAvailable;

    private static (SuppliesCompany, SuppliesType) CompanyAndType(string company, string type)
    {
        var c = new SuppliesCompany { SuppliesCompanyName = company, SuppliesCompanyType = 3 };
        var t = new SuppliesType { SuppliesTypeDisplayName = type };
        Supplies().Add(c);
        Supplies().Add(t);
        return (c, t);
    }

    private static SuppliesCatalog NewProduct(string product)
    {
        var (company, type) = CompanyAndType("Firma " + product, product == "Pinzette" ? "Instrumente" : "Nadeln");
        var catalog = new SuppliesCatalog { Manufacturer = company.SuppliesCompanyId, ProductType = type.SuppliesTypeId, ProductName = product };
        Supplies().Add(catalog);
        return catalog;
    }

    private static SuppliesInventory NewLot(string product, int units)
    {
        // NumberOfUnits and QuantityAvailable start equal, with lot number "L1" and today's
        // delivery date.
        var lot = new SuppliesInventory { CatalogId = NewProduct(product).CatalogId, NumberOfUnits = units, QuantityAvailable = units, LotNumber = "L1", DateOfDelivery = DateOnly.FromDateTime(DateTime.Today) };
        Supplies().Add(lot);
        return lot;
    }
}
