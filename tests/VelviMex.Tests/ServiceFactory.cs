/*
 * Hosts the web service in memory for tests, with a database name, environment and settings of its
 * own, and gives tests helpers around it. The constants name the ids that SeedShop writes, so
 * tests and seeded rows agree. Seed, Rows and Context open a new VelviMexContext per call from the
 * host's configuration. PostInvoice, Invoice, GetJson and PostJson wrap CreateClient calls.
 * Dispose shuts the host first and then deletes the files made under the temporary database name.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using VelviMex.Core.Domian;
using VelviMex.Data.DataBaseContext;

namespace VelviMex.Tests;

/// <summary>
/// The web service as Program.Main builds it, on a stand-in database file of its own.
/// </summary>
internal class ServiceFactory : WebApplicationFactory<Program>
{
    /// <summary>
    /// These are the ids SeedShop gives its rows, and tests pass them as person, product, account
    /// and store ids. Any change here must stay in step with SeedShop.
    /// </summary>
    public const int CompanyPersonId = 1, CustomerId = 2, ProductId = 1, SecondProductId = 2, DepartmentId = 1;
    public const int Ledger = 43, SalesTax = 86, PurchaseTax = 87, DiscountAccount = 93, CashFund = 35, Bank = 40, Store = 95;
    public const int IncomeExpenseGroup = 70, IncomeExpenseType = 71;

    /// <summary>
    /// A new GUID per instance gives every factory its own database name in the temporary folder.
    /// </summary>
    private readonly string _database = Path.Combine(Path.GetTempPath(), "velvimex-test-" + Guid.NewGuid().ToString("N"));
    private readonly string _environment;
    private readonly Dictionary<string, string> _settings;

    /// <summary>
    /// Settings passed in are kept, but the connection string is always replaced by one for this
    /// instance's database. The report folder is filled in only when the caller left it out.
    /// </summary>
    public ServiceFactory(string environment = "Development", Dictionary<string, string> settings = null)
    {
        _environment = environment;
        _settings = settings ?? new Dictionary<string, string>();
        _settings["ConnectionStrings:DefaultConnection"] = $"Server=.;Database={_database};Integrated Security=True;TrustServerCertificate=True;";
        _settings.TryAdd("AppSettings:ReportPath", Path.Combine(FindRepositoryRoot(), "src", "VelviMex.UserInterface", "Reports") + "/");
    }

    /// <summary>
    /// Walks up from the test output folder until a folder holds VelviMex.sln. If none does, Parent
    /// ends up null and the loop throws.
    /// </summary>
    public static string FindRepositoryRoot()
    {
        var directory = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(directory.FullName, "VelviMex.sln")))
            directory = directory.Parent;
        return directory.FullName;
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment(_environment);
        // The in-memory settings are added after the app's own sources, so their keys take
        // precedence.
        builder.ConfigureAppConfiguration((_, config) => config.AddInMemoryCollection(_settings));
    }

    /// <summary>
    /// Each call makes a new context, which the caller owns and disposes.
    /// </summary>
    public VelviMexContext Context() => new(Services.GetRequiredService<IConfiguration>());

    /// <summary>
    /// All entities are added and saved in one SaveChanges, so rows that refer to each other can go
    /// in with a single call.
    /// </summary>
    public void Seed(params object[] entities)
    {
        using var context = Context();
        context.AddRange(entities);
        context.SaveChanges();
    }

    public List<T> Rows<T>() where T : class
    {
        using var context = Context();
        return context.Set<T>().ToList();
    }

    /// <summary>
    /// Resolves from a new scope, so scoped services can be asked for outside a request.
    /// </summary>
    public T Service<T>() => Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// The records the sale, purchase and payment jobs read: the default company and its person, a
    /// customer, the fixed ledgers, a store, a cash fund, a bank, a department, two products and
    /// an income/expense group with one type.
    /// </summary>
    public void SeedShop()
    {
        // ParentId links the cash fund to account 34, the store to 94 and the Rent type to the
        // income/expense group. The two products differ in conversion ratio, 10 and 1.
        Seed(
            new Person { id = CompanyPersonId, firstName = "Owner", lastName = "Trader", company = "" },
            new Person { id = CustomerId, firstName = "Sara", lastName = "Karimi", company = "" },
            new Company { id = 1, personId = CompanyPersonId, companyName = "VelviMex Trading" },
            new Account { id = 34, Name = "Cash", DataType = 0, AccAccountType = 1 },
            new Account { id = CashFund, Name = "Main cash", DataType = 1, ParentId = 34, AccAccountType = 1 },
            new Account { id = Bank, Name = "City bank", number = "1001", DataType = 2, AccAccountType = 2, Comment = "current" },
            new Account { id = Ledger, Name = "Persons", DataType = 3, AccAccountType = 5 },
            new Account { id = SalesTax, Name = "Sales tax", DataType = 19 },
            new Account { id = PurchaseTax, Name = "Purchase tax", DataType = 18 },
            new Account { id = DiscountAccount, Name = "Discounts", DataType = 10, AccAccountType = 14 },
            new Account { id = 94, Name = "Stores", DataType = 0, AccAccountType = 15 },
            new Account { id = Store, Name = "Main store", DataType = 12, ParentId = 94, AccAccountType = 15 },
            new Account { id = IncomeExpenseGroup, Name = "Income and expense", number = "70", DataType = 0, AccAccountType = 7, membersCodeLen = 4 },
            new Account { id = IncomeExpenseType, Name = "Rent", number = "0001", DataType = 7, AccAccountType = 7, ParentId = IncomeExpenseGroup },
            new Department { id = DepartmentId, Name = "Sales" },
            new Product { Id = ProductId, Name = "Walnut", NickName = "Walnut", Code = "P1", Unit = "kg", BigUnit = "box", ConvertionRatio = 10, SellPrice = 120 },
            new Product { Id = SecondProductId, Name = "Almond", NickName = "Almond", Code = "P2", Unit = "kg", BigUnit = "box", ConvertionRatio = 1, SellPrice = 80 });
    }

    /// <summary>
    /// Posts an invoice through /Invoice/Insert: type 1 is a purchase, 2 a sale; each line is
    /// (product, quantity, unit cost, tax percent, discount), paid on account by the customer.
    /// </summary>
    public async Task<HttpResponseMessage> PostInvoice(int type, DateTime date, bool isPre, params (int Product, decimal Quantity, decimal Cost, decimal Tax, decimal Discount)[] lines)
    {
        // Worked example: the line (product 1, 3, 100, 10, 30) gives (3 × 100 − 30) × 1.10 = 297,
        // so tax applies after the discount. The sum over all lines is both the order total and
        // the single payment.
        var total = lines.Sum(x => (x.Quantity * x.Cost - x.Discount) * (1 + x.Tax / 100));
        return await CreateClient().PostAsJsonAsync("/Invoice/Insert", new
        {
            Order = new { isPre, Type = type, UserId = CompanyPersonId, CustomerId, OrderTotal = total, CreatedOnUtc = date, Comment = "order" },
            OrderItems = lines.Select(x => new { ProductId = x.Product, x.Quantity, x.Tax, x.Discount, x.Cost, StoreId = Store, departmentId = DepartmentId, Comment = "line" }),
            Payments = new[] { new { Type = 30, SubType = 0, Amount = total, Comment = "on account" } }
        });
    }

    /// <summary>
    /// Posts a final invoice rather than a pre-invoice. It fails the test on a non-success answer
    /// and returns the id field of the JSON reply.
    /// </summary>
    public async Task<int> Invoice(int type, DateTime date, params (int Product, decimal Quantity, decimal Cost, decimal Tax, decimal Discount)[] lines)
    {
        var response = await PostInvoice(type, date, false, lines);
        response.EnsureSuccessStatusCode();
        return (int)JsonNode.Parse(await response.Content.ReadAsStringAsync())["id"];
    }

    public async Task<JsonNode> GetJson(string path)
    {
        // A non-success status throws, so a failing call stops the test at this point. The body is
        // parsed as whatever JSON node the endpoint returns.
        var response = await CreateClient().GetAsync(path);
        response.EnsureSuccessStatusCode();
        return JsonNode.Parse(await response.Content.ReadAsStringAsync());
    }

    public async Task<JsonNode> PostJson(string path, object body)
    {
        // Like GetJson, this throws on a non-success status before parsing the reply as a JSON
        // node.
        var response = await CreateClient().PostAsJsonAsync(path, body);
        response.EnsureSuccessStatusCode();
        return JsonNode.Parse(await response.Content.ReadAsStringAsync());
    }

    protected override void Dispose(bool disposing)
    {
        // Base disposal shuts the host first. Then every file whose name starts with the database
        // name plus ".db" is deleted from the temporary folder.
        base.Dispose(disposing);
        foreach (var file in Directory.GetFiles(Path.GetDirectoryName(_database), Path.GetFileName(_database) + ".db*"))
            File.Delete(file);
    }
}
