using System.Net;
using System.Net.Http.Json;
using VelviMex.Core.Domian;
using VelviMex.Core.Models.Person;
using VelviMex.Services.Configuration;
using VelviMex.UserInterface;
using Xunit;

namespace VelviMex.Tests;

/// <summary>
/// The read jobs over persons, places, departments, documents, accounts and tier prices.
/// </summary>
public class DataJobsTests : IDisposable
{
    private readonly ServiceFactory _service = new();

    public void Dispose() => _service.Dispose();

    [Fact]
    public async Task Cities_list_states_then_their_zones()
    {
        _service.Seed(new State { Id = 1, StateName = "Tehran" }, new Zone { Id = 7, CityName = "Rey", StateId = 1 });

        var cities = (await _service.GetJson("/City/GetAll")).AsArray();

        Assert.Equal(new[] { "Tehran:0", "Rey:1" }, cities.Select(x => $"{x["name"]}:{x["parentId"]}"));
    }

    [Fact]
    public async Task Departments_and_documents_come_back_as_stored()
    {
        _service.Seed(new Department { id = 3, Name = "Sales" }, new Document { Id = 5, Doc = new byte[] { 1, 2, 3 }, Extension = "pdf" });

        Assert.Equal("Sales", (string)(await _service.GetJson("/Department/GetAll"))[0]["name"]);
        var document = await _service.GetJson("/Dodument/Get?Id=5");
        Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2, 3 }), (string)document["doc"]);
        Assert.Equal("pdf", (string)document["extension"]);
    }

    [Fact]
    public async Task Persons_are_read_searched_by_first_or_last_name_and_their_contacts_listed()
    {
        _service.Seed(new Person { id = 1, firstName = "Sara", lastName = "Karimi" }, new Person { id = 2, firstName = "Reza", lastName = "Sarami" },
            new Contact { personId = 1, type = 31, contactValue = "0912" }, new Contact { personId = 1, type = 92, contactValue = "account" });

        Assert.Equal("Karimi", (string)(await _service.GetJson("/Person/Get?Id=1"))["lastName"]);
        Assert.Equal(2, (await _service.GetJson("/Person/GetAll")).AsArray().Count);
        Assert.Equal(2, (await _service.GetJson("/Person/SearchByName?name=Sar")).AsArray().Count);
        Assert.Equal("Reza", (string)(await _service.GetJson("/Person/SearchByName?name=Rez"))[0]["firstName"]);
        Assert.Equal(new[] { "0912" }, (await _service.GetJson("/Person/GetAllContacts")).AsArray().Select(x => (string)x["contactValue"]));
    }

    [Fact]
    public async Task Inserting_a_person_saves_the_contacts_and_refuses_the_same_name_twice()
    {
        var model = new
        {
            person = new Person { firstName = "Ali", lastName = "Rahimi", company = "" },
            contacts = new List<ContactModel> { new() { type = 31, contactValue = "0935", comment = "mobile" } }
        };

        var id = (int)(await _service.PostJson("/Person/Insert", model))["id"];
        var again = await _service.CreateClient().PostAsJsonAsync("/Person/Insert", model);

        Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
        Assert.Equal("0935", _service.Rows<Contact>().Single(x => x.personId == id).contactValue);
        Assert.Single(_service.Rows<Person>());
    }

    [Fact]
    public async Task Balance_sums_the_persons_items_on_the_ledger_only()
    {
        _service.Seed(new TransactionItem { AccId = 43, PersonId = 9, Amount = 250 }, new TransactionItem { AccId = 43, PersonId = 9, Amount = -100 },
            new TransactionItem { AccId = 35, PersonId = 9, Amount = 999 }, new TransactionItem { AccId = 43, PersonId = 8, Amount = 5 });

        Assert.Equal(150m, (decimal)await _service.GetJson("/Person/Balance?Id=9"));
    }

    [Fact]
    public async Task Permissions_are_the_users_perm_or_empty()
    {
        _service.Seed(new User { PersonId = 4, Username = "sara", perm = "sales,reports", Active = true });
        var client = _service.CreateClient();

        Assert.Equal("sales,reports", await client.PostAsync("/Security/GetPermissions?personId=4", null).Result.Content.ReadAsStringAsync());
        Assert.Equal("", await client.PostAsync("/Security/GetPermissions?personId=5", null).Result.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Stores_banks_and_cash_funds_are_the_accounts_of_their_kind()
    {
        _service.SeedShop();

        Assert.Equal(new[] { "Main store" }, (await _service.GetJson("/Store/GetAll")).AsArray().Select(x => (string)x["name"]));
        Assert.Equal(new[] { "City bank" }, (await _service.GetJson("/Payment/GetAllBanks")).AsArray().Select(x => (string)x["name"]));
        Assert.Equal(new[] { ServiceFactory.CashFund }, (await _service.GetJson("/Payment/GetAllFinancialFunds")).AsArray().Select(x => (int)x["value"]));
    }

    [Fact]
    public async Task Tier_prices_roles_and_role_members_are_listed()
    {
        _service.Seed(new CustomerRole { Id = 1, Name = "Wholesale" }, new CustomerInRole { PersonId = 2, CustomerRoleId = 1 },
            new TierPrice { ProductId = 1, CustomerRoleId = 1, Price = 95 });

        Assert.Equal("Wholesale", (string)(await _service.GetJson("/TierPrice/GetCustomerRoles"))[0]["name"]);
        Assert.Equal(2, (int)(await _service.GetJson("/TierPrice/GetCustomerInRoles"))[0]["personId"]);
        Assert.Equal(95m, (decimal)(await _service.GetJson("/TierPrice/GetTierPrices"))[0]["price"]);
    }

    [Fact]
    public async Task Update_info_names_the_android_version_and_the_company()
    {
        _service.SeedShop();

        var index = await _service.GetJson("/Update/Index");
        var version = await _service.GetJson("/Update/GetVersion");

        Assert.Equal("1.32.0", (string)index["version"]);
        Assert.StartsWith("https://", (string)index["updateAddress"]);
        Assert.Equal("-وب سرویسVelviMex Trading", (string)version["name"]);
        Assert.Equal("152", (string)version["databaseVersion"]);
    }

    [Fact]
    public void Accountant_settings_load_their_file_from_the_application_path()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "AccountantSettings.xml"), "<settings><setting name=\"POSName\" value=\"Front desk\"/></settings>");
        _service.Seed(new Setting { Name = "applicationpath", Value = folder });

        var settings = new AccountantSettings(_service.Service<ISettingService>());

        Assert.Equal("Front desk", settings.POSName);
        Directory.Delete(folder, true);
    }

    [Fact]
    public async Task Swagger_describes_the_api()
    {
        var document = await _service.GetJson("/swagger/v1/swagger.json");

        Assert.NotNull(document["paths"]["/Invoice/Insert"]);
        Assert.Equal(HttpStatusCode.OK, (await _service.CreateClient().GetAsync("/swagger/index.html")).StatusCode);
    }
}
