/*
 * Starts the web API host. It registers controllers, bound options, data repositories, model
 * factories and domain services in the dependency container, and adds Swagger with an
 * Authorization header scheme. It then builds the request pipeline in this order: CORS, Swagger,
 * two custom middlewares outside Development, HTTPS redirection, routing and controller endpoints.
 * Before serving, it creates the database if it doesn't exist.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.DataBaseContext;
using VelviMex.Data.Repositories;
using VelviMex.Services.Accounts;
using VelviMex.Services.Authentication;
using VelviMex.Services.Cities;
using VelviMex.Services.Companies;
using VelviMex.Services.Configuration;
using VelviMex.Services.Contacts;
using VelviMex.Services.Departments;
using VelviMex.Services.Documents;
using VelviMex.Services.Drivers;
using VelviMex.Services.HtmlPrints;
using VelviMex.Services.IncomeExpense;
using VelviMex.Services.Institutes;
using VelviMex.Services.OnAccountDetails;
using VelviMex.Services.Payments;
using VelviMex.Services.Persons;
using VelviMex.Services.Products;
using VelviMex.Services.Reports;
using VelviMex.Services.Serials;
using VelviMex.Services.Stores;
using VelviMex.Services.Update;
using VelviMex.Services.Invoices;
using VelviMex.Services.TierPrices;
using VelviMex.UserInterface.Factories;
using VelviMex.UserInterface.Middlewares;
using VelviMex.UserInterface.ViewModels;
using Microsoft.OpenApi.Models;

internal class Program
{
    private static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);


        #region Services

        // Adds the CORS services only; the actual policy is given inline at UseCors below.
        builder.Services.AddCors();
        // ================================================== SERVICES
        builder.Services.AddControllers();

        #region Configurations

        // ================================================== CONFIGURATION
        builder.Services.AddOptions();
        // Binds the AppSettings configuration section to the AppSettings class so it can be
        // injected as IOptions<AppSettings>; keys missing from the section leave properties at
        // their defaults.
        builder.Services.Configure<AppSettings>(builder.Configuration.GetSection("AppSettings"));


        #endregion


        #region Repositories

        // ================================================== REPOSITORIES
        // ========== These repositories have a special serivce defined for them. Dont change.
        builder.Services.AddScoped<IRepository<Product>, Repository<Product>>();
        // Scoped lifetime gives one instance per request scope, shared by everything resolved
        // within that request.
        builder.Services.AddScoped<IRepository<Person>, Repository<Person>>();
        builder.Services.AddScoped<IRepository<Transaction>, Repository<Transaction>>();
        builder.Services.AddScoped<IRepository<TransactionItem>, Repository<TransactionItem>>();
        builder.Services.AddScoped<IRepository<SaleProp>, Repository<SaleProp>>();

        builder.Services.AddScoped<IRepository<PreTransaction>, Repository<PreTransaction>>();
        builder.Services.AddScoped<IRepository<PreTransactionItem>, Repository<PreTransactionItem>>();
        builder.Services.AddScoped<IRepository<PreSaleProp>, Repository<PreSaleProp>>();

        builder.Services.AddScoped<IRepository<TierPrice>, Repository<TierPrice>>();

        // ========== These repositories dont have a special serivce defined for them.
        builder.Services.AddScoped<IRepository<Setting>, Repository<Setting>>();
        builder.Services.AddScoped<IRepository<ProductGroup>, Repository<ProductGroup>>();
        builder.Services.AddScoped<IRepository<ProductInGroup>, Repository<ProductInGroup>>();
        builder.Services.AddScoped<IRepository<User>, Repository<User>>();
        // Registered under its own interface rather than IRepository<T>, so consumers must ask for
        // IProductCountRepository to get it; the report and product price repositories work the
        // same way.
        builder.Services.AddScoped<IProductCountRepository, ProductCountRepository>();
        builder.Services.AddScoped<IRepository<ProductBarcode>, Repository<ProductBarcode>>();
        builder.Services.AddScoped<IRepository<Account>, Repository<Account>>();
        builder.Services.AddScoped<IRepository<CustomerRole>, Repository<CustomerRole>>();
        builder.Services.AddScoped<IRepository<CustomerInRole>, Repository<CustomerInRole>>();
        builder.Services.AddScoped<IRepository<Token>, Repository<Token>>();
        builder.Services.AddScoped<IReportRepository, ReportRepository>();
        builder.Services.AddScoped<IRepository<State>, Repository<State>>();
        builder.Services.AddScoped<IRepository<Zone>, Repository<Zone>>();
        builder.Services.AddScoped<IRepository<Contact>, Repository<Contact>>();
        builder.Services.AddScoped<IRepository<Department>, Repository<Department>>();
        builder.Services.AddScoped<IRepository<DebitCardDetails>, Repository<DebitCardDetails>>();
        builder.Services.AddScoped<IRepository<PayDepositDetails>, Repository<PayDepositDetails>>();
        builder.Services.AddScoped<IRepository<CheckPay>, Repository<CheckPay>>();
        builder.Services.AddScoped<IRepository<CheckRec>, Repository<CheckRec>>();
        builder.Services.AddScoped<IRepository<Note>, Repository<Note>>();
        builder.Services.AddScoped<IRepository<OnAccountDetail>, Repository<OnAccountDetail>>();
        builder.Services.AddScoped<IRepository<NSSystem>, Repository<NSSystem>>();
        builder.Services.AddScoped<IRepository<Company>, Repository<Company>>();
        builder.Services.AddScoped<IRepository<Driver>, Repository<Driver>>();
        builder.Services.AddScoped<IRepository<Serial>, Repository<Serial>>();
        builder.Services.AddScoped<IRepository<Document>, Repository<Document>>();
        builder.Services.AddScoped<IRepository<HtmlPrint>, Repository<HtmlPrint>>();
        builder.Services.AddScoped<IRepository<HtmlPrintRow>, Repository<HtmlPrintRow>>();
        builder.Services.AddScoped<IProductPriceRepository, ProductPriceRepository>();
        builder.Services.AddScoped<IRepository<ProdProperty>, Repository<ProdProperty>>();
        builder.Services.AddScoped<IRepository<Institute>, Repository<Institute>>();

        #endregion


        #region Factories

        // ================================================== FACTORIES
        builder.Services.AddScoped<IProductModelFactory, ProductModelFactory>();
        builder.Services.AddScoped<IInvoiceModelFactory, InvoiceModelFactory>();
        builder.Services.AddScoped<IIncomeExpenseFactory, IncomeExpenseFactory>();
        builder.Services.AddScoped<IPaymentFactory, PaymentFactory>();


        #endregion


        #region Services

        // ================================================== SERVCICES
        // ========== These services have a special REPOSITORY defined for them.
        builder.Services.AddScoped<IProductService, ProductService>();
        // When the same interface is registered again, the later registration wins for single
        // resolution, so each interface here should map to one implementation.
        builder.Services.AddScoped<IPersonService, PersonService>();
        builder.Services.AddScoped<IInvoiceService, InvoiceService>();
        builder.Services.AddScoped<ISettingService, SettingService>();
        builder.Services.AddScoped<IAuthenticationService, AuthenticationService>();
        builder.Services.AddScoped<IPaymentService, PaymentService>();
        builder.Services.AddScoped<IStoreService, StoreService>();
        builder.Services.AddScoped<ITierPriceService, TierPriceService>();
        builder.Services.AddScoped<IReportService, ReportService>();
        builder.Services.AddScoped<ICityService, CityService>();
        builder.Services.AddScoped<IDepartmentService, DepartmentService>();
        builder.Services.AddScoped<IContactService, ContactService>();
        builder.Services.AddScoped<IUpdateService, UpdateService>();
        builder.Services.AddScoped<ICompanyService, CompanyService>();
        builder.Services.AddScoped<IDriverService, DriverService>();
        builder.Services.AddScoped<ISerialService, SerialService>();
        builder.Services.AddScoped<IAccountService, AccountService>();
        builder.Services.AddScoped<IOnAccountDetailsService, OnAccountDetailsService>();
        builder.Services.AddScoped<IDocumentService, DocumentService>();
        builder.Services.AddScoped<IHtmlPrintService, HtmlPrintService>();
        builder.Services.AddScoped<IIncomeExpenseService, IncomeExpenseService>();
        builder.Services.AddScoped<IInstituteService, InstituteService>();


        #endregion


        #endregion



        #region Swagger

        // ================================================== SWAGGER
        builder.Services.AddEndpointsApiExplorer();
        // The name passed to SwaggerDoc has to match the "v1" segment of the JSON path given to
        // SwaggerEndpoint below.
        builder.Services.AddSwaggerGen(c =>
        {
            c.SwaggerDoc("v1", new OpenApiInfo { Title = "VelviMex", Version = "v1" });

            // As an API-key style scheme, the Swagger UI sends exactly the text entered into the
            // Authorization header, adding no Bearer prefix.
            c.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
            {
                Description = "توکن را وارد فرمایید",
                Name = "Authorization",
                In = ParameterLocation.Header,
                Type = SecuritySchemeType.ApiKey,
            });

            // Applies that scheme to every operation; the empty array means no scopes are
            // required.
            c.AddSecurityRequirement(new OpenApiSecurityRequirement
            {
                {
                    new OpenApiSecurityScheme
                    {
                        Reference = new OpenApiReference
                        {
                            Type = ReferenceType.SecurityScheme,
                            Id = "Bearer"
                        }
                    },
                    Array.Empty<string>()
                }
            });


        });

        #endregion



        // All service registrations must come before Build; the container is fixed after this
        // line.
        var app = builder.Build();

        // Accepts any request origin while allowing credentials; a predicate that returns true is
        // used because a wildcard origin cannot be combined with credentials. Being first, it adds
        // CORS headers before any later middleware can end the request.
        app.UseCors(x => x.AllowAnyMethod().AllowAnyHeader().SetIsOriginAllowed(origin => true).AllowCredentials());

        #region Swagger

        // ================================================== SWAGGER
        app.UseSwagger();
        // Swagger JSON and UI are added before the custom middlewares, so requests for them are
        // answered without passing through the update or authentication middlewares.
        app.UseSwaggerUI(c =>
        {
            c.SwaggerEndpoint("/swagger/v1/swagger.json", "VelviMex V1");
        });


        #endregion



        // ================================================== MIDDLEWARES
        if (!app.Environment.IsDevelopment())
        {
            // UpdateMiddleware runs before AuthenticationMiddleware on each request; in
            // Development neither runs, so requests reach controllers without them.
            app.UseMiddleware<UpdateMiddleware>();
            app.UseMiddleware<AuthenticationMiddleware>();
        }

        app.UseHttpsRedirection();

        app.UseRouting();


        // Maps the attribute-routed controllers registered by AddControllers.
        app.MapControllers();

        // Creates the database and its tables from the model only if the database doesn't exist;
        // an existing one is left as it is and no migrations are applied. Running before Run means
        // the schema is there before the first request.
        new VelviMexContext(app.Configuration).Database.EnsureCreated();

        app.Run();
    }
}
