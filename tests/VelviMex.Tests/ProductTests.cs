/*
 * Tests the product endpoints and IProductService's formatting of counts and prices, each test on
 * a fresh ServiceFactory. Stock and last-sale figures come from invoices posted through
 * ServiceFactory.Invoice. Type 1 adds goods to the store and type 2 takes them out, so every
 * expected number follows from the lines posted in that same test.
 */
using System.Net;
using System.Net.Http.Json;
using VelviMex.Core.Domian;
using VelviMex.Services.Products;
using Xunit;

namespace VelviMex.Tests;

/// <summary>
/// Seeding is left to each test, because the formatting test reads no data.
/// </summary>
public class ProductTests : IDisposable
{
    private readonly ServiceFactory _service = new();

    public void Dispose() => _service.Dispose();

    [Fact]
    public async Task Products_come_with_tier_prices_stock_groups_barcodes_and_properties()
    {
        _service.SeedShop();
        // Seeds a tier price of 110 on product 1, group 4 holding product 2, a barcode on product
        // 2 and a property on product 1. The purchase of 5 that follows gives Walnut a stock of 5.
        _service.Seed(new TierPrice { ProductId = 1, CustomerRoleId = 1, Price = 110 }, new ProductGroup { Id = 4, name = "Nuts" },
            new ProductInGroup { ProductID = 2, GroupID = 4 }, new ProductBarcode { ProductId = 2, Barcode = "6260001" },
            new ProdProperty { ProductId = 1, Label = "Grade" });
        await _service.Invoice(1, new DateTime(2026, 3, 1), (1, 5, 100, 0, 0));

        var all = (await _service.GetJson("/Product/GetAll"))["products"].AsArray();
        var walnut = all.Single(x => (int)x["id"] == 1);

        Assert.Equal(2, all.Count);
        Assert.Equal(110m, (decimal)walnut["tierPrices"][0]["price"]);
        Assert.Equal(5m, (decimal)walnut["qty"]);
        // "lmo" sits inside "Almond", so the search matches part of a name.
        Assert.Equal("Almond", (string)(await _service.GetJson("/Product/SearchByName?name=lmo"))["products"][0]["name"]);
        Assert.Equal("Walnut", (string)(await _service.GetJson("/Product/Get?Id=1"))["name"]);
        // Id 99 does not exist, and the answer is 400 rather than 404.
        Assert.Equal(HttpStatusCode.BadRequest, (await _service.CreateClient().GetAsync("/Product/Get?Id=99")).StatusCode);
        Assert.Equal("Nuts", (string)(await _service.GetJson("/Product/GetAllGroups"))[0]["name"]);
        Assert.Equal("Almond", (string)(await _service.GetJson("/Product/GetProductByGroup?groupId=4"))[0]["name"]);
        Assert.Equal(2, (int)(await _service.GetJson("/Product/GetAllProductInGroups"))[0]["productID"]);
        Assert.Equal("6260001", (string)(await _service.GetJson("/Product/GetAllProductBarcodes"))[0]["barcode"]);
        Assert.Equal("Almond", (string)(await _service.GetJson("/Product/GetProductByBarcode?barcode=6260001"))["name"]);
        Assert.Equal("Grade", (string)(await _service.GetJson("/Product/GetProperties?ProductId=1"))[0]["label"]);
    }

    [Fact]
    public async Task Stock_is_the_sum_of_goods_line_counts_in_that_store()
    {
        _service.SeedShop();
        // Buying 10 and then selling 4 in the same store leaves 6. Store 96 has no lines, so it
        // gives 0.
        await _service.Invoice(1, new DateTime(2026, 3, 1), (1, 10, 100, 0, 0));
        await _service.Invoice(2, new DateTime(2026, 3, 2), (1, 4, 120, 0, 0));

        var quantity = await _service.PostJson("/Product/GetQuantity", new { ProductId = 1, StoreId = ServiceFactory.Store });
        var elsewhere = await _service.PostJson("/Product/GetQuantity", new { ProductId = 1, StoreId = 96 });

        Assert.Equal(6m, (decimal)quantity["quantity"]);
        Assert.Equal(0m, (decimal)elsewhere["quantity"]);
    }

    [Fact]
    public async Task Last_sale_price_is_the_net_unit_price_of_the_newest_sale()
    {
        _service.SeedShop();
        _service.Seed(new Person { id = 3, firstName = "Other", lastName = "Buyer" });
        var client = _service.CreateClient();
        // Before any sale exists, the endpoint answers with an empty body.
        Assert.Equal("", await client.GetStringAsync("/Product/LastSellPirce?ProductId=1"));

        // Worked example: the newest sale is 3 at 100 with a discount of 6, so (300 − 6) / 3 = 98.
        // The purchase at 70 on the 9th is later but is not a sale, so it is skipped. Person 3
        // bought nothing, hence the empty answer below.
        await _service.Invoice(2, new DateTime(2026, 3, 1), (1, 2, 150, 0, 0));
        await _service.Invoice(2, new DateTime(2026, 3, 5), (1, 3, 100, 0, 6));
        await _service.Invoice(1, new DateTime(2026, 3, 9), (1, 3, 70, 0, 0));

        Assert.Equal("98", await client.GetStringAsync("/Product/LastSellPirce?ProductId=1"));
        Assert.Equal("98", await client.GetStringAsync($"/Product/LastSellPriceTo?ProductId=1&PersonId={ServiceFactory.CustomerId}"));
        Assert.Equal("", await client.GetStringAsync("/Product/LastSellPriceTo?ProductId=1&PersonId=3"));
    }

    [Fact]
    public void Count_and_price_strings_split_big_and_small_units()
    {
        var products = _service.Service<IProductService>();

        // With a ratio of 12, 30 small units become 2 boxes and 6 kg, and the minus sign is not
        // printed. 24 is exactly 2 boxes. With a ratio of 1, a count of 5 stays in the small unit.
        Assert.Equal("2 box و 6 kg", products.GetCountStringWithUnit(12, false, "kg", "box", -30));
        Assert.Equal("2 box", products.GetCountStringWithUnit(12, false, "kg", "box", 24));
        Assert.Equal("5 kg", products.GetCountStringWithUnit(1, false, "kg", "box", 5));
        // The true flag keeps 1.5 as it is but drops the sign, while false rounds 1.5 up to 2.
        Assert.Equal("1.5", products.GetCountString(-1.5m, true));
        Assert.Equal("2", products.GetCountString(1.5m, false));
        // The price is 10 per small unit with a ratio of 12. A count of 5 prints the small price,
        // 24 (a whole number of boxes) prints the box price 12 × 10 = 120, and 30 prints both.
        Assert.Equal("10", products.UnitPriceBigAndSmall(12, 10, "box", 5));
        Assert.Equal("120", products.UnitPriceBigAndSmall(12, 10, "box", 24));
        Assert.Equal("10 (box: 120)", products.UnitPriceBigAndSmall(12, 10, "box", 30));
    }
}
