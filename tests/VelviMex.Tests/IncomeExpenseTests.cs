using System.Net;
using System.Net.Http.Json;
using VelviMex.Core.Domian;
using Xunit;
using static VelviMex.Tests.ServiceFactory;

namespace VelviMex.Tests;

public class IncomeExpenseTests : IDisposable
{
    private readonly ServiceFactory _service = new();

    public IncomeExpenseTests() => _service.SeedShop();

    public void Dispose() => _service.Dispose();

    [Fact]
    public async Task Types_are_listed_added_under_the_group_and_renamed()
    {
        var client = _service.CreateClient();

        (await client.PostAsJsonAsync("/IncomeExpense/InsertType", new { Name = "Electricity", Comment = "bills" })).EnsureSuccessStatusCode();
        var added = _service.Rows<Account>().Single(x => x.Name == "Electricity");
        (await client.PostAsJsonAsync("/IncomeExpense/EditType", new { Id = added.id, Name = "Power", Comment = "monthly" })).EnsureSuccessStatusCode();
        var emptyName = await client.PostAsJsonAsync("/IncomeExpense/InsertType", new { Name = " ", Comment = "" });
        var notAType = await client.PostAsJsonAsync("/IncomeExpense/EditType", new { Id = Ledger, Name = "Persons" });

        Assert.Equal((7, 7, IncomeExpenseGroup, "0002", "70"), (added.DataType, added.AccAccountType, added.ParentId, added.number, added.NumberPre));
        Assert.Equal(new[] { "Rent", "Power" }, (await _service.GetJson("/IncomeExpense/GetAllTypes")).AsArray().Select(x => (string)x["name"]));
        Assert.Equal(HttpStatusCode.BadRequest, emptyName.StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, notAType.StatusCode);
    }

    [Fact]
    public async Task An_expense_document_books_the_type_against_the_payment()
    {
        var id = (int)(await _service.PostJson("/IncomeExpense/Insert", new
        {
            CreationDate = new DateTime(2026, 3, 1), Amount = 500, UserId = 1, IsIncome = false, Account = IncomeExpenseType,
            DepartmentId, Comment = "March rent",
            Payments = new[] { new { Type = 20, SubType = CashFund, Amount = 500, Comment = "" } }
        }))["id"];
        var toAnAccount = await _service.CreateClient().PostAsJsonAsync("/IncomeExpense/Insert", new
        {
            Amount = 5, Account = Ledger, DepartmentId, Payments = new[] { new { Type = 20, SubType = CashFund, Amount = 5 } }
        });

        var transaction = _service.Rows<Transaction>().Single(x => x.Id == id);
        var items = _service.Rows<TransactionItem>().Where(x => x.transId == id).ToList();

        Assert.Equal((9, 9, -500m), (transaction.TransactionType, transaction.TransactionSubType, transaction.amount));
        Assert.Equal((500m, 70), (items.Single(x => x.AccId == IncomeExpenseType).Amount, items.Single(x => x.AccId == IncomeExpenseType).Type));
        Assert.Equal(-500m, items.Single(x => x.AccId == CashFund).Amount);
        Assert.Equal(HttpStatusCode.BadRequest, toAnAccount.StatusCode);
    }
}
