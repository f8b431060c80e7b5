/*
 * Builds one month of business in the constructor and checks the report endpoints against it. Both
 * invoices and both receipts have the customer as party: a purchase of 10 Walnut at 50 on the 1st,
 * a sale of 4 at 100 plus 10% tax on the 5th, 100 received into the cash fund on the 10th and 300
 * into the bank on the 12th. A 500 expense is then paid from the bank on the 15th. Every expected
 * figure below is a sum of these amounts up to a date.
 */
using System.Text.Json.Nodes;
using VelviMex.Core.Helpers;
using Xunit;
using static VelviMex.Tests.ServiceFactory;

namespace VelviMex.Tests;

/// <summary>
/// The reports over a purchase, a sale, two receipts and an expense of March 2026.
/// </summary>
public class ReportTests : IDisposable
{
    private static readonly DateTime EndOfMarch = new(2026, 3, 31);
    private readonly ServiceFactory _service = new();

    /// <summary>
    /// xUnit constructors cannot be awaited, so each post is blocked on with Wait. xUnit makes a
    /// fresh instance, and so a fresh database, for each test.
    /// </summary>
    public ReportTests()
    {
        _service.SeedShop();
        _service.Invoice(1, new DateTime(2026, 3, 1, 9, 0, 0), (ProductId, 10, 50, 0, 0)).Wait();
        _service.Invoice(2, new DateTime(2026, 3, 5, 9, 0, 0), (ProductId, 4, 100, 10, 0)).Wait();
        // The type numbers 20 and 110 are passed to the endpoint unchanged. 110 is also the type
        // the bank statement test filters on.
        Receive(new DateTime(2026, 3, 10), 20, CashFund, 100);
        Receive(new DateTime(2026, 3, 12), 110, Bank, 300);
        _service.PostJson("/IncomeExpense/Insert", new
        {
            CreationDate = new DateTime(2026, 3, 15, 23, 0, 0), Amount = 500, UserId = 1, IsIncome = false, Account = IncomeExpenseType, DepartmentId,
            Payments = new[] { new { Type = 110, SubType = Bank, Amount = 500, Comment = "" } }
        }).Wait();
    }

    private void Receive(DateTime date, int type, int account, decimal amount)
    {
        _service.PostJson("/Invoice/Receive", new
        {
            IsRecieve = true, Date = date, UserId = CompanyPersonId, PersonId = CustomerId, Comment = "received",
            Payments = new[] { new { Type = type, SubType = account, Amount = amount, Comment = "" } }
        }).Wait();
    }

    public void Dispose() => _service.Dispose();

    [Fact]
    public async Task Bank_and_cash_balances_are_the_sums_up_to_the_date()
    {
        var banks = await _service.PostJson("/Report/GetHesabBank", new { Date = EndOfMarch });
        var banksBefore = await _service.PostJson("/Report/GetHesabBank", new { Date = new DateTime(2026, 3, 14) });
        var cash = await _service.PostJson("/Report/GetHesabNaghdi", new { Date = EndOfMarch, DebitOrCredit = 0 });

        // The bank holds 300 in on the 12th less 500 out on the 15th, which is −200. On the 14th
        // only the 300 is in. The cash fund holds the 100 received on the 10th.
        Assert.Equal(("City bank", "1001", "-200", "-200"), ((string)banks[0]["name"], (string)banks[0]["number"], (string)banks[0]["balance"], (string)banks[0]["sum"]));
        Assert.Equal(("300", "300"), ((string)banksBefore[0]["debt"], (string)banksBefore[0]["sum"]));
        Assert.Equal(("Main cash", "100", "100"), ((string)cash[0]["name"], (string)cash[0]["debt"], (string)cash[0]["sum"]));
    }

    [Fact]
    public async Task Debit_or_credit_keeps_the_balances_of_that_side()
    {
        // Paged reports answer with an object carrying totalCount, and the others answer with a
        // plain array. This helper counts rows in either shape.
        async Task<int> Count(string path, object body)
        {
            var rows = await _service.PostJson(path, body);
            return rows is JsonArray list ? list.Count : (int)rows["totalCount"];
        }

        // The cash balance is 100 and the person's balance is −460. The counts show that 1 keeps
        // the positive side and 2 the negative side in both reports.
        Assert.Equal(1, await Count("/Report/GetHesabNaghdi", new { Date = EndOfMarch, DebitOrCredit = 1 }));
        Assert.Equal(0, await Count("/Report/GetHesabNaghdi", new { Date = EndOfMarch, DebitOrCredit = 2 }));
        Assert.Equal(0, await Count("/Report/GetHesabShakhs", new { PageIndex = 0, PageSize = 10, date = EndOfMarch, debitOrCredit = 1 }));
        Assert.Equal(1, await Count("/Report/GetHesabShakhs", new { PageIndex = 0, PageSize = 10, date = EndOfMarch, debitOrCredit = 2 }));
    }

    [Fact]
    public async Task Persons_report_gives_each_persons_ledger_balance()
    {
        var persons = await _service.PostJson("/Report/GetHesabShakhs", new { PageIndex = 0, PageSize = 10, DepartmentId = 0, date = EndOfMarch, debitOrCredit = 0 });
        var row = persons["values"][0];

        Assert.Equal(1, (int)persons["totalCount"]);
        // Worked example: the sale is 4 × 100 plus 10%, which is 440, the receipts take 100 and
        // 300, and the purchase takes 500, so 440 − 400 − 500 = −460.
        Assert.Equal(("Sara", "Karimi", "2", "", "-460", "-460"), ((string)row["name"], (string)row["lastname"], (string)row["personId"], (string)row["credit"], (string)row["debit"], (string)row["sum"]));
        // The person's last transaction is the bank receipt of the 12th; the expense on the 15th
        // has no person. The date is compared in the Shamsi calendar.
        Assert.Equal(DateTimeHelper.ConvertMiladiToShamsi(new DateTime(2026, 3, 12)), (string)row["lastTransactionDate"]);
    }

    [Fact]
    public async Task Stock_report_counts_goods_and_filters_and_pages_by_stock_state()
    {
        var all = await _service.PostJson("/Report/GetMojudiKala", new { PageIndex = 0, PageSize = 10, StoreId = Store, date = EndOfMarch });
        var walnut = all["values"][0];
        var second = await _service.PostJson("/Report/GetMojudiKala", new { PageIndex = 1, PageSize = 1, date = EndOfMarch });
        // These answers pin StockState 3, 4 and 5 to zero, positive and negative stock. No product
        // is negative here.
        var zero = await _service.PostJson("/Report/GetMojudiKala", new { PageIndex = 0, PageSize = 10, date = EndOfMarch, StockState = 3 });
        var positive = await _service.PostJson("/Report/GetMojudiKala", new { PageIndex = 0, PageSize = 10, date = EndOfMarch, StockState = 4 });
        var negative = await _service.PostJson("/Report/GetMojudiKala", new { PageIndex = 0, PageSize = 10, date = EndOfMarch, StockState = 5 });
        var early = await _service.PostJson("/Report/GetMojudiKala", new { PageIndex = 0, PageSize = 10, date = new DateTime(2026, 3, 2) });

        // Walnut is 10 bought less 4 sold, which is 6, with a last buy price of 50 and a last sell
        // price of 100. Almond has no lines, so it is the zero row, and page 1 of size 1 holds it
        // as the second of 2 rows.
        Assert.Equal(("P1", "Walnut", "Main store", "6", "50", "100"), ((string)walnut["code"], (string)walnut["name"], (string)walnut["storename"], (string)walnut["count"], (string)walnut["lastbuyprice"], (string)walnut["lastsellprice"]));
        Assert.Equal((2, 2, "Almond"), ((int)second["totalCount"], (int)second["totalPages"], (string)second["values"][0]["name"]));
        Assert.Equal(new[] { "Almond" }, zero["values"].AsArray().Select(x => (string)x["name"]));
        Assert.Equal(new[] { "Walnut" }, positive["values"].AsArray().Select(x => (string)x["name"]));
        Assert.Empty(negative["values"].AsArray());
        // On the 2nd only the purchase has happened, so the count is still 10.
        Assert.Equal("10", (string)early["values"][0]["count"]);
    }

    [Theory]
    [InlineData(false, false, 4)]
    [InlineData(true, false, 5)]
    [InlineData(false, true, 4)]
    [InlineData(true, true, 6)]
    public async Task A_statement_opens_with_the_earlier_balance_and_ends_at_the_persons_negated_balance(bool showDetails, bool showSummery, int rows)
    {
        // Starting on the 3rd moves the purchase of the 1st into the opening row as 500. The 440
        // sale follows as credit in parentheses, and the last row is the 300 receipt as debit. The
        // InlineData counts give the row totals for each pair of flags.
        var statement = (await _service.PostJson("/Report/GetSuratHesabShakhs", new
        {
            PersonId = CustomerId, FromDate = new DateTime(2026, 3, 3), ToDate = EndOfMarch, ShowDetails = showDetails, ShowSummery = showSummery
        })).AsArray();
        var balance = (decimal)await _service.GetJson($"/Person/Balance?Id={CustomerId}");

        Assert.Equal(rows, statement.Count);
        Assert.Equal((-2, "مانده از قبل", "500"), ((int)statement[0]["id"], (string)statement[0]["description"], (string)statement[0]["sum"]));
        // The closing sum is the person's −460 balance negated, which is 460, formatted as rial
        // money.
        Assert.Equal((-balance).ToRialMoneyString(), (string)statement[^1]["sum"]);
        Assert.Equal("بس", (string)statement[^1]["sumSign"]);
        Assert.Equal(("(440)", ""), ((string)statement[1]["credit"], (string)statement[1]["debit"]));
        Assert.Equal(("", "300"), ((string)statement[^1]["credit"], (string)statement[^1]["debit"]));
        // With only the summary flag set, row 1 sums up the sale's one line of 4 units for 440.
        if (showSummery && !showDetails)
            Assert.Equal((0, "1 سطر (4 قلم) - 440 ریال"), ((int)statement[1]["id"], (string)statement[1]["description"]));
        if (showDetails)
            Assert.StartsWith("فروش 4 kg", ((string)statement[2]["description"]).Trim());
    }

    [Fact]
    public async Task A_bank_statement_runs_from_the_earlier_balance_and_pages_after_the_sum()
    {
        // From the 13th on, the only bank row is the 500 withdrawal. totalCount is therefore 1,
        // while page index 1 with size 1 lies past it and is empty.
        var page = await _service.PostJson("/Report/GetSuratHesabBank", new { PageIndex = 1, PageSize = 1, bankId = Bank, FromDate = new DateTime(2026, 3, 13), ToDate = EndOfMarch });
        // Type 110 and a range ending on the 12th leave only the 300 receipt, which carries the
        // customer's name and the receipt comment.
        var deposits = await _service.PostJson("/Report/GetSuratHesabBank", new { PageIndex = 0, PageSize = 10, bankId = Bank, transactionItemType = 110, FromDate = new DateTime(2026, 3, 1), ToDate = new DateTime(2026, 3, 12) });
        var row = deposits["values"][0];

        Assert.Equal(1, (int)page["totalCount"]);
        Assert.Empty(page["values"].AsArray());
        Assert.Equal(("City bank", "", "300", "300", "Sara Karimi", "received"), ((string)row["accountName"], (string)row["credit"], (string)row["debit"], (string)row["sum"], (string)row["personName"], (string)row["comment"]));
        Assert.Equal("کارت بانک", (string)row["type"]);
        // The withdrawal shows as −500 credit and brings the carried 300 down to −200.
        var withdrawal = (await _service.PostJson("/Report/GetSuratHesabBank", new { PageIndex = 0, PageSize = 10, bankId = Bank, FromDate = new DateTime(2026, 3, 13), ToDate = EndOfMarch }))["values"][0];
        Assert.Equal(("-500", "", "-200"), ((string)withdrawal["credit"], (string)withdrawal["debit"], (string)withdrawal["sum"]));
    }
}
