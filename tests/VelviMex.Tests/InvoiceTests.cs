using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using VelviMex.Core.Domian;
using Xunit;
using static VelviMex.Tests.ServiceFactory;

namespace VelviMex.Tests;

/// <summary>
/// Invoices, pre-invoices, receipts and payments, as /Invoice and InvoiceService store them.
/// </summary>
public class InvoiceTests : IDisposable
{
    private readonly ServiceFactory _service = new();

    public InvoiceTests() => _service.SeedShop();

    public void Dispose() => _service.Dispose();

    [Fact]
    public async Task A_sale_stores_a_numbered_header_goods_line_sale_prop_tax_and_payment_lines()
    {
        var id = await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 3, 100, 10, 0));

        var transaction = _service.Rows<Transaction>().Single(x => x.Id == id);
        var items = _service.Rows<TransactionItem>().Where(x => x.transId == id).ToList();
        var goods = items.Single(x => x.Type == 130);
        var saleProp = _service.Rows<SaleProp>().Single(x => x.Id == goods.detailsId);

        Assert.Equal((6, 6, 1, "1"), (transaction.TransactionType, transaction.TransactionSubType, transaction.Number, transaction.ExternalDocNo));
        Assert.Equal((Store, -300m, ProductId, 6), (goods.AccId, goods.Amount, goods.PersonId, goods.DetailsType));
        Assert.Equal((100m, -3m), (saleProp.UnitPrice, saleProp.Count));
        Assert.Equal(-30m, items.Single(x => x.AccId == SalesTax).Amount);
        Assert.Equal((330m, CustomerId), (items.Single(x => x.AccId == Ledger).Amount, items.Single(x => x.AccId == Ledger).PersonId));
        Assert.Equal(330m, (decimal)await _service.GetJson($"/Person/Balance?Id={CustomerId}"));
    }

    [Fact]
    public async Task A_purchase_counts_in_and_taxes_the_purchase_account()
    {
        var id = await _service.Invoice(1, new DateTime(2026, 3, 1), (ProductId, 4, 50, 10, 0));

        var items = _service.Rows<TransactionItem>().Where(x => x.transId == id).ToList();

        Assert.Equal(5, _service.Rows<Transaction>().Single().TransactionSubType);
        Assert.Equal(4m, _service.Rows<SaleProp>().Single().Count);
        Assert.Equal(20m, items.Single(x => x.AccId == PurchaseTax).Amount);
        Assert.Equal(-220m, items.Single(x => x.AccId == Ledger).Amount);
    }

    [Fact]
    public async Task A_pre_invoice_is_staged_apart_from_the_invoices_and_numbered_among_the_pre_invoices()
    {
        var response = await _service.PostInvoice(2, new DateTime(2026, 3, 1), true, (ProductId, 2, 100, 0, 0));
        var id = (int)JsonNode.Parse(await response.Content.ReadAsStringAsync())["id"];

        var item = _service.Rows<PreTransactionItem>().Single(x => x.transId == id);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Empty(_service.Rows<Transaction>());
        Assert.Equal("1", _service.Rows<PreTransaction>().Single().ExternalDocNo);
        Assert.Equal(-2m, _service.Rows<PreSaleProp>().Single(x => x.Id == item.detailsId).Count);

        (await _service.PostInvoice(2, new DateTime(2026, 3, 2), true, (ProductId, 1, 100, 0, 0))).EnsureSuccessStatusCode();

        Assert.Equal(new[] { 1, 2 }, _service.Rows<PreTransaction>().OrderBy(x => x.Id).Select(x => x.Number));
    }

    [Fact]
    public async Task An_invoice_without_items_is_refused()
    {
        var response = await _service.CreateClient().PostAsJsonAsync("/Invoice/Insert", new
        {
            Order = new { isPre = false, Type = 2, CustomerId },
            OrderItems = Array.Empty<object>(),
            Payments = new[] { new { Type = 20, SubType = CashFund, Amount = 10 } }
        });

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Empty(_service.Rows<Transaction>());
    }

    [Fact]
    public async Task GetInvoice_returns_the_header_items_and_sale_props()
    {
        var id = await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 3, 100, 0, 0));

        var result = (await _service.PostJson("/Invoice/GetInvoice", new { Id = id }))["result"];

        Assert.Equal(id, (int)result["transaction"]["id"]);
        Assert.Equal(2, result["transactionItems"].AsArray().Count);
        Assert.Equal(100m, (decimal)result["saleProps"][0]["unitPrice"]);
        Assert.Equal(HttpStatusCode.BadRequest, (await _service.CreateClient().PostAsJsonAsync("/Invoice/GetInvoice", new { Id = 99 })).StatusCode);
    }

    [Fact]
    public async Task Invoices_share_the_running_number_and_count_document_numbers_per_kind()
    {
        await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 1, 100, 0, 0));
        await _service.Invoice(1, new DateTime(2026, 3, 2), (ProductId, 1, 100, 0, 0));
        await _service.Invoice(2, new DateTime(2026, 3, 3), (ProductId, 1, 100, 0, 0));

        Assert.Equal(new[] { (1, "1"), (2, "1"), (3, "2") }, _service.Rows<Transaction>().OrderBy(x => x.Id).Select(x => (x.Number, x.ExternalDocNo)));
    }

    [Fact]
    public async Task Each_goods_line_keeps_its_own_sale_prop_and_the_ledger_line_gets_on_account_details()
    {
        await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 1, 10, 0, 0));
        var id = await _service.Invoice(2, new DateTime(2026, 3, 2), (ProductId, 2, 20, 0, 0), (SecondProductId, 3, 30, 0, 0));

        var items = _service.Rows<TransactionItem>().Where(x => x.transId == id).ToList();
        var saleProps = _service.Rows<SaleProp>();

        Assert.Equal(-2m, saleProps.Single(x => x.Id == items.Single(i => i.Type == 130 && i.PersonId == ProductId).detailsId).Count);
        Assert.Equal(-3m, saleProps.Single(x => x.Id == items.Single(i => i.Type == 130 && i.PersonId == SecondProductId).detailsId).Count);
        Assert.Equal(3, saleProps.Count);
        var onAccount = _service.Rows<OnAccountDetail>().Single(x => x.id == items.Single(i => i.AccId == Ledger).detailsId);
        Assert.True(onAccount.TheSamePerson);
    }

    [Fact]
    public async Task A_receipt_stores_the_payment_and_the_persons_ledger_line_and_refuses_unknown_payment_types()
    {
        var client = _service.CreateClient();
        var receive = await _service.PostJson("/Invoice/Receive", new
        {
            IsRecieve = true, Date = new DateTime(2026, 3, 4), UserId = 1, PersonId = CustomerId, Comment = "paid",
            Payments = new[] { new { Type = 20, SubType = CashFund, Amount = 120, Comment = "cash" } }
        });
        var unknown = await client.PostAsJsonAsync("/Invoice/Receive", new
        {
            IsRecieve = true, PersonId = CustomerId, Payments = new[] { new { Type = 45, SubType = 0, Amount = 5 } }
        });

        var items = _service.Rows<TransactionItem>().Where(x => x.transId == (int)receive["id"]).ToList();

        Assert.Equal((12, 13), (_service.Rows<Transaction>().Single().TransactionType, _service.Rows<Transaction>().Single().TransactionSubType));
        Assert.Equal(120m, items.Single(x => x.AccId == CashFund).Amount);
        Assert.Equal(-120m, items.Single(x => x.AccId == Ledger && x.PersonId == CustomerId).Amount);
        Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);
    }

    [Fact]
    public async Task The_invoice_list_holds_the_persons_invoices_in_the_dates()
    {
        await _service.Invoice(2, new DateTime(2026, 3, 1, 10, 0, 0), (ProductId, 1, 100, 0, 0));
        await _service.Invoice(1, new DateTime(2026, 3, 5, 18, 0, 0), (ProductId, 1, 100, 0, 0));
        await _service.Invoice(2, new DateTime(2026, 4, 1), (ProductId, 1, 100, 0, 0));

        var list = await _service.PostJson("/Print/GetInvoiceList", new { PersonId = CustomerId, FromDate = new DateTime(2026, 3, 1), ToDate = new DateTime(2026, 3, 5) });

        Assert.Equal(new[] { 6, 5 }, list["transactions"].AsArray().Select(x => (int)x["transactionSubType"]));
    }
}
