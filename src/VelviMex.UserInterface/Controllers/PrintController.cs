/*
 * Turns stored accounting data into printable output: a person's account statement and purchase,
 * sale or return invoices, each rendered either to PDF through Stimulsoft report templates or to
 * HTML by filling bracketed placeholders in templates held by the HTML print service. Both invoice
 * actions load a transaction or pre-transaction, convert pre-transactions into the regular
 * transaction shapes, then total the payment, discount and income/expense items and hand the
 * transaction to BuySell for the per-line item table. Both statement actions fetch statement rows
 * from the report service and walk them once to build the opening balance, debit and credit totals
 * and running sum. No state is shared between requests apart from the injected services, the
 * report folder from AppSettings and a process-wide Stimulsoft PDF option.
 */
using System.Data;
using System.Net;
using VelviMex.Core.Enums;
using VelviMex.Core.Helpers;
using VelviMex.Core.Models.Reports;
using VelviMex.Services.Accounts;
using VelviMex.Services.Companies;
using VelviMex.Services.Contacts;
using VelviMex.Services.Departments;
using VelviMex.Services.Drivers;
using VelviMex.Services.Invoices;
using VelviMex.Services.Persons;
using VelviMex.Services.Products;
using VelviMex.Services.Reports;
using VelviMex.Services.Serials;
using VelviMex.UserInterface.BullshitCodesInJalvatec;
using VelviMex.UserInterface.ViewModels;
using VelviMex.UserInterface.ViewModels.Invoice;
using VelviMex.UserInterface.ViewModels.Print;
using VelviMex.UserInterface.ViewModels.Report;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace VelviMex.UserInterface.Controllers;

/// <summary>
/// Exposes print endpoints under /Print. Each action rebuilds its data from the services on every
/// call, and the file-producing actions disable response caching so a reprint always reflects
/// current balances.
/// </summary>
public class PrintController : Controller
{
    private readonly IInvoiceService _invoiceService;
    private readonly IPersonService _personService;
    private readonly ICompanyService _companyService;
    private readonly IContactService _contactService;
    private readonly IReportService _reportService;
    private readonly IDriverService _driverService;
    private readonly IProductService _productService;
    private readonly ISerialService _serialService;
    private readonly IAccountService _accountService;
    private readonly IDepartmentService _departmentService;
    private readonly Services.HtmlPrints.IHtmlPrintService _htmlPrintService;
    /// <summary>
    /// Read once from IOptions in the constructor. Its ReportPath is used as a plain string prefix
    /// for .mrt file names, so it must already end with a directory separator.
    /// </summary>
    private readonly AppSettings _appSettings;

    public PrintController(
        IInvoiceService invoiceService,
        IPersonService personService,
        ICompanyService companyService,
        IContactService contactService,
        IReportService reportService,
        IDriverService driverService,
        IProductService productService,
        ISerialService serialService,
        IAccountService accountService,
        IDepartmentService departmentService,
        Services.HtmlPrints.IHtmlPrintService htmlPrintService,
        IOptions<AppSettings> options
    )
    {
        _invoiceService = invoiceService;
        _personService = personService;
        _companyService = companyService;
        _contactService = contactService;
        _reportService = reportService;
        _driverService = driverService;
        _productService = productService;
        _serialService = serialService;
        _accountService = accountService;
        _departmentService = departmentService;
        _htmlPrintService = htmlPrintService;
        // Takes the options value at construction, so settings changes made after the controller
        // is created are not seen by this instance.
        _appSettings = options.Value;
    }

    /// <summary>
    /// Builds the template file name by appending to path. Only Buy and Sell honour the pre flag;
    /// both return types always use their single template whatever pre is. Any other SalesType
    /// value leaves path unchanged, so the caller would then try to load the bare folder path.
    /// Example: ReportPath "C:\Reports\" with Sell and pre true gives
    /// "C:\Reports\RptPreSaleFactor.mrt".
    /// </summary>
    private string GetFilePath(string path, SalesType type, bool pre = false)
    {
        switch (type)
        {
            case SalesType.Buy:
                path += pre ? "RptPreBuyFactor.mrt" : "RptBuyFactor.mrt";
                break;
            case SalesType.Sell:
                path += pre ? "RptPreSaleFactor.mrt" : "RptFactor.mrt";
                break;
            case SalesType.ReturnBuy:
                path += "RptReturnBuyFactor.mrt";
                break;
            case SalesType.ReturnSell:
                path += "RptReturnSaleFactor.mrt";
                break;
        }

        return path;
    }

    /// <summary>
    /// Returns the transactions of one person between two dates for one branch, wrapped in a
    /// ReportGetInvoiceList, as JSON.
    /// </summary>
    [Route("/Print/GetInvoiceList")]
    [HttpPost]
    public IActionResult GetInvoiceList([FromBody] InvoiceGetInvoiceListViewModel model)
    {
        try
        {
            ReportGetInvoiceList trancactionList = new ReportGetInvoiceList();
            trancactionList.Transactions = _invoiceService.GetTransactoins(model.PersonId,
                model.FromDate,
                model.ToDate,
                model.BranchId);

            return Ok(trancactionList);
        }
        catch
        {
            return BadRequest();
        }
    }

    /// <summary>
    /// Produces the person statement as a PDF. A summary row and the detail rows are built as two
    /// DataTables whose names must match the data sources defined in RptPersonAccount.mrt, because
    /// RegData binds them by name.
    /// </summary>
    [ResponseCache(NoStore = true, Duration = 0)]
    [Route("/Print/SuratHesabShakhs")]
    [HttpPost]
    public ActionResult SuratHesabShakhs([FromBody] ReportGetSuratHesabShakhsViewModel model)
    {
        List<SuratHesabShakhsModel> data = _reportService.GetSuratHesabShakhs(model.PersonId,
            model.FromDate,
            model.ToDate,
            model.ShowDetails,
            model.ShowSummery,
            model.BranchId);
        string path = _appSettings.ReportPath;
        // With no statement rows the action returns null instead of a file, and the template is
        // never loaded.
        if (data == null || !data.Any()) return null;

        StiReport report = new StiReport();
        report.Load(path + "RptPersonAccount.mrt");

        var company = _companyService.GetDefaultCompany();

        // The table names and every column name below are the identifiers the .mrt template binds
        // to; renaming one here without changing the template leaves that field blank in the PDF.
        DataTable table1 = new DataTable("جزییات");
        DataTable table2 = new DataTable("گزارش");

        table1.Columns.Add("نام_موسسه");
        table1.Columns.Add("آدرس");
        table1.Columns.Add("تلفن");
        table1.Columns.Add("سربرگ");
        table1.Columns.Add("تاریخ_چاپ");
        table1.Columns.Add("مانده_قبل");
        table1.Columns.Add("جمع_بدهکار");
        table1.Columns.Add("جمع_بستانکار");
        table1.Columns.Add("مانده");

        var row = table1.NewRow();

        try
        {
            var phone_tell = string.Empty;
            var address = string.Empty;
            // Work phone numbers are joined with trailing spaces and work addresses with a
            // trailing "---"; other contact types are ignored. Two work phones "A" and "B" give "A
            // B ".
            var contacts = _contactService.GetContactsOfPerson(model.PersonId);
            if (contacts != null && contacts.Count > 0)
            {
                foreach (var contact in contacts)
                {
                    if (contact.type == (int)ContactType.TelWork)
                    {
                        phone_tell += contact.contactValue + " ";
                    }
                    else if (contact.type == (int)ContactType.AddressWork)
                    {
                        address += contact.contactValue + "---";
                    }
                }
            }

            // Header line combines the person's full name with both dates converted from Gregorian
            // to the Persian calendar.
            var body = "صورتحساب شخص - " + _personService.GetFullName(_personService.Get(model.PersonId)) +
                       " از تاریخ: " + DateTimeHelper.ConvertMiladiToShamsi(model.FromDate) +
                       " تا: " + DateTimeHelper.ConvertMiladiToShamsi(model.ToDate);
            row["نام_موسسه"] = company.companyName;
            row["آدرس"] = address;
            row["تلفن"] = phone_tell;
            row["سربرگ"] = body;
            row["تاریخ_چاپ"] = DateTimeHelper.ConvertMiladiToShamsi(DateTime.Now);

            // sum is the running balance over every row, debit_all and credit_all total the
            // ordinary rows, and balance holds the opening amount taken from the row whose id is
            // -2.
            decimal sum = decimal.Zero;
            decimal debit_all = decimal.Zero;
            decimal credit_all = decimal.Zero;
            decimal balance = decimal.Zero;

            for (int i = 0; i < data.Count; i++)
            {
                var d = data[i];
                decimal debit = decimal.Zero;
                decimal credit = decimal.Zero;

                // Amounts arrive as formatted strings. Commas and parentheses are stripped before
                // parsing, so "(1,500)" parses as positive 1500. A null or unparsable string
                // throws inside the try and the amount becomes zero. Parsing uses the current
                // culture.
                try
                {
                    debit = Convert.ToDecimal(
                        d.debit.Replace(",", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty));
                }
                catch
                {
                    debit = decimal.Zero;
                }

                try
                {
                    credit = Convert.ToDecimal(
                        d.credit.Replace(",", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty));
                }
                catch
                {
                    credit = decimal.Zero;
                }

                // Every row, including the id -2 opening row, feeds the running sum. Example:
                // opening row debit 500, then a row with credit 200, gives sum 300.
                sum = sum + debit - credit;

                // A row with a positive debit adds only to debit_all; otherwise its credit is
                // added to credit_all. A row that has both a positive debit and a credit therefore
                // contributes only its debit.
                if (d.id != -2)
                {
                    if (debit > decimal.Zero)
                    {
                        debit_all += debit;
                    }
                    else
                    {
                        credit_all += credit;
                    }
                }
                else
                {
                    // The opening row sets balance to its debit when that is non-zero, otherwise
                    // to its negated credit, so an opening credit of 300 gives -300. If several
                    // rows have id -2, the last one wins.
                    balance = debit != decimal.Zero ? debit : (-1 * credit);
                }
            }

            row["مانده_قبل"] = Converter.ToRialMoneyString(balance);
            row["جمع_بدهکار"] = Converter.ToRialMoneyString(credit_all);
            row["جمع_بستانکار"] = Converter.ToRialMoneyString(debit_all);
            row["مانده"] = Converter.ToRialMoneyString(sum);

            // The summary table always holds exactly one row; the template reads all header and
            // total fields from it.
            table1.Rows.Add(row);

            table2.Columns.Add(new DataColumn("تاریخ"));
            table2.Columns.Add(new DataColumn("سریال_سند"));
            table2.Columns.Add(new DataColumn("سند"));
            table2.Columns.Add(new DataColumn("شماره"));
            table2.Columns.Add(new DataColumn("ردیف"));
            table2.Columns.Add(new DataColumn("عملیات"));
            table2.Columns.Add(new DataColumn("شرح"));
            table2.Columns.Add(new DataColumn("توضیحات"));
            table2.Columns.Add(new DataColumn("بدهکار"));
            table2.Columns.Add(new DataColumn("بستانکار"));
            table2.Columns.Add(new DataColumn("تشخیص"));
            table2.Columns.Add(new DataColumn("مانده"));

            // One detail row per statement row, copied as the preformatted strings the report
            // service returned, in the order the service returned them.
            foreach (var d in data)
            {
                var dr = table2.NewRow();
                dr["تاریخ"] = d.date;
                dr["سریال_سند"] = d.transid;
                dr["سند"] = d.number;
                dr["شماره"] = d.externaldocno;
                dr["عملیات"] = d.transactionsubtype;
                dr["شرح"] = d.description;
                dr["توضیحات"] = d.comment;
                dr["بدهکار"] = d.credit;
                dr["بستانکار"] = d.debit;
                dr["تشخیص"] = d.sumSign;
                dr["مانده"] = d.sum;
                table2.Rows.Add(dr);
            }
        }
        catch (Exception e)
        {
            return Problem(e.Message);
        }

        report.RegData("جزییات", table1);
        report.RegData("گزارش", table2);
        // Registers Tahoma from the Windows fonts folder before rendering so the PDF can embed it;
        // this depends on that file existing on the server.
        StiFontCollection.AddFontFile("C:\\Windows\\fonts\\Tahoma.TTF", "Tahoma");

        report.Render();

        MemoryStream ms = new MemoryStream();

        // Embedded Unicode fonts are needed for the Persian text; images are JPEG-compressed at
        // 100 dpi and quality 75, and the PDF is not editable.
        StiPdfExportSettings stiPdfExportSettings = new StiPdfExportSettings
        {
            PageRange = StiPagesRange.All,
            ImageCompressionMethod = StiPdfImageCompressionMethod.Jpeg,
            AllowEditable = StiPdfAllowEditable.No,
            ImageResolution = 100,
            ImageQuality = 75,
            StandardPdfFonts = false,
            EmbeddedFonts = true,
            UseUnicode = true,
            Compressed = true,
            ExportRtfTextAsImage = false,
            PdfACompliance = false
        };

        // This is a static Stimulsoft option, so setting it affects every PDF export in the
        // process, not only this one.
        StiOptions.Export.Pdf.ConvertDigitsToArabic = true;
        report.ExportDocument(StiExportFormat.Pdf, ms, stiPdfExportSettings);

        var fileName = "surathesab.pdf";

        const string contentType = "application/pdf";

        // The stream was left at its end by the export; rewinding it lets the file result send the
        // whole document.
        ms.Position = 0;
        return File(ms, contentType, fileName);
    }

    /// <summary>
    /// Produces an invoice or pre-invoice PDF. The template is chosen by the transaction subtype
    /// and the pre flag, and four data sources are registered: the item lines from BuySell, a
    /// single header/totals row, income/expense lines and payment lines.
    /// </summary>
    [ResponseCache(NoStore = true, Duration = 0)]
    [Route("/Print/Invoice")]
    [HttpPost]
    public ActionResult Invoice([FromBody] PrintInvoiceViewModel model)
    {
        Core.Domian.PreTransaction preTransaction = null;
        Core.Domian.Transaction transaction = null;
        List<Core.Domian.PreTransactionItem> items_pre = new List<Core.Domian.PreTransactionItem>();
        List<Core.Domian.TransactionItem> items = new List<Core.Domian.TransactionItem>();
        // Pre-invoices and invoices live in separate stores with separate item lists; a missing
        // header returns 404 before any report work is done.
        if (model.isPre)
        {
            preTransaction = _invoiceService.GetPreTransaction(model.InvoiceId);
            if (preTransaction == null)
            {
                return NotFound();
            }

            items_pre = _invoiceService.GetItemsOfPreTransaction(model.InvoiceId);
        }
        else
        {
            transaction = _invoiceService.GetTransaction(model.InvoiceId);
            if (transaction == null)
            {
                return NotFound();
            }

            items = _invoiceService.GetItemsOfTransaction(model.InvoiceId);
        }

        // Copies the pre-transaction and its items into Transaction and TransactionItem objects so
        // the totalling and formatting code below runs unchanged for both kinds. Ids are kept, and
        // model.isPre is still passed wherever the source store matters.
        if (model.isPre)
        {
            transaction = new Core.Domian.Transaction
            {
                amount = preTransaction.amount,
                Comment = preTransaction.Comment,
                Date = preTransaction.Date,
                ExternalDocNo = preTransaction.ExternalDocNo,
                Id = preTransaction.Id,
                Marketer = preTransaction.Marketer,
                Number = preTransaction.Number,
                PersonId = preTransaction.PersonId,
                PersonName = preTransaction.PersonName,
                secPersonId = preTransaction.secPersonId,
                SecPersonName = preTransaction.SecPersonName,
                TransactionSubType = preTransaction.TransactionSubType,
                TransactionType = preTransaction.TransactionType,
                UserId = preTransaction.UserId
            };
            items = new List<Core.Domian.TransactionItem>();
            foreach (var i in items_pre)
            {
                items.Add(new Core.Domian.TransactionItem
                {
                    AccId = i.AccId,
                    Amount = i.Amount,
                    AutoGeneratedItem = i.AutoGeneratedItem,
                    batch = i.batch,
                    Comment = i.Comment,
                    Currency = i.Currency,
                    CurrencyAmount = i.CurrencyAmount,
                    DepartmentId = i.DepartmentId,
                    detailsId = i.detailsId,
                    DetailsType = i.DetailsType,
                    externaldocNo = i.externaldocNo,
                    Id = i.Id,
                    PersonId = i.PersonId,
                    tmpField = i.tmpField,
                    transId = i.transId,
                    Type = i.Type,
                });
            }
        }

        StiReport report = new StiReport();
        string path = _appSettings.ReportPath;
        // TransactionSubType is cast straight to SalesType, so the two enums are assumed to share
        // numeric values for the four invoice kinds.
        report.Load(GetFilePath(path, (SalesType) transaction.TransactionSubType, model.isPre));

        // The default company's linked person supplies the seller's codes, address and phones.
        Core.Domian.Company company = _companyService.GetDefaultCompany();
        var person = _personService.Get(company.personId);
        // An invoice with no party (PersonId below 1) gets an empty Person so later property reads
        // and lookups by its id do not hit null.
        var otherPerson =
            transaction.PersonId < 1 ? new Core.Domian.Person() : _personService.Get(transaction.PersonId);

        // Column names must match the fields in the invoice templates, including their exact
        // spelling, since the template binds by these names.
        var dataTablePrinterInfo = new System.Data.DataTable("جزییات");
        dataTablePrinterInfo.Columns.Add("نام_موسسه");
        dataTablePrinterInfo.Columns.Add("کداقتصادی");
        dataTablePrinterInfo.Columns.Add("کدملی");
        dataTablePrinterInfo.Columns.Add("آدرس");
        dataTablePrinterInfo.Columns.Add("تلفن");
        dataTablePrinterInfo.Columns.Add("نام_مشتری");
        dataTablePrinterInfo.Columns.Add("کداقتصادی_مشنری");
        dataTablePrinterInfo.Columns.Add("کدملی_مشتری");
        dataTablePrinterInfo.Columns.Add("آدرس_مشتری");
        dataTablePrinterInfo.Columns.Add("تلفن_مشتری");
        dataTablePrinterInfo.Columns.Add("نوع");
        dataTablePrinterInfo.Columns.Add("تاریخ");
        dataTablePrinterInfo.Columns.Add("شماره");
        dataTablePrinterInfo.Columns.Add("کاربر");
        dataTablePrinterInfo.Columns.Add("توسط");
        dataTablePrinterInfo.Columns.Add("راننده");
        dataTablePrinterInfo.Columns.Add("تاریخ_چاپ");
        dataTablePrinterInfo.Columns.Add("بازاریاب");
        dataTablePrinterInfo.Columns.Add("صندوق");
        dataTablePrinterInfo.Columns.Add("توضیحات");
        dataTablePrinterInfo.Columns.Add("جمع_فاکتور");
        dataTablePrinterInfo.Columns.Add("مالیات");
        dataTablePrinterInfo.Columns.Add("تخفیف_اقلام");
        dataTablePrinterInfo.Columns.Add("تخفیف_فاکتور");
        dataTablePrinterInfo.Columns.Add("تخفیف_کل");
        dataTablePrinterInfo.Columns.Add("جمع_کل");
        dataTablePrinterInfo.Columns.Add("نقدی");
        dataTablePrinterInfo.Columns.Add("چک");
        dataTablePrinterInfo.Columns.Add("اعتباری");
        dataTablePrinterInfo.Columns.Add("مانده_قبل");
        dataTablePrinterInfo.Columns.Add("مانده_کل");
        dataTablePrinterInfo.Columns.Add("مبلغ_به_حروف");

        var row = dataTablePrinterInfo.NewRow();
        // Party title is the full name with the company in parentheses when both exist, or just
        // the company when the name is empty. Example: name "A", company "B" gives "A (B)"; empty
        // name and company "B" gives "B".
        var otherpersonTitle = _personService.GetFullName(otherPerson).Trim();

        if (!string.IsNullOrEmpty(otherPerson.company?.Trim()))
        {
            if (!string.IsNullOrEmpty(otherpersonTitle))
                otherpersonTitle = otherpersonTitle + " (" + otherPerson.company + ")";
            else
                otherpersonTitle += otherPerson.company;
        }

        var phoneAndTel = _contactService.GetPhoneAndTelContactsString(person.id);
        var phoneAndTelOt = _contactService.GetPhoneAndTelContactsString(otherPerson.id);

        // One pass over the items totals cash, cheque, invoice-level discount and on-account
        // amounts by item type. Amounts keep their stored sign here and are made absolute only
        // when written out.
        decimal cash = decimal.Zero;
        decimal check = decimal.Zero;
        decimal invoiceDiscount = decimal.Zero;
        decimal oac = decimal.Zero;
        foreach (var item in items)
        {
            if (item.Type == (int)TransactionItemTypes.Cash)
            {
                cash += item.Amount;
            }
            else if (item.Type == (int)TransactionItemTypes.CheckPay ||
                     item.Type == (int)TransactionItemTypes.CheckRecRecBack ||
                     item.Type == (int)TransactionItemTypes.CheckRec ||
                     item.Type == (int)TransactionItemTypes.CheckRecPay ||
                     item.Type == (int)TransactionItemTypes.CheckRecRecBack)
            {
                check += item.Amount;
            }
            else if (item.Type == (int)TransactionItemTypes.Discount)
            {
                invoiceDiscount += item.Amount;
            }
            else if (item.Type == (int)TransactionItemTypes.OnAccount)
            {
                oac += item.Amount;
            }
        }

        // Income/expense lines shown on the invoice, skipping items whose batch is 200. The
        // anonymous property names become the column names of the income/expense data source and
        // are also read by name in the HTML version.
        var oayien = items.FindAll(I =>
                I.Type == (int)TransactionItemTypes.IncomeExpense && I.batch != 200)
            .Select(t => new
            {
                نوع = _reportService.GetActionString(t),
                شرح = _reportService.GetDetailString(t),
                مبلغ = Math.Abs(t.Amount),
                مقدار = Converter.ToRialMoneyString(t.Amount)
            }).ToList();
        // oayien_sum adds absolute amounts, so it is never negative, whatever signs the items
        // carry.
        var oayien_sum = oayien.Sum(t => t.مبلغ);
        // Despite its name, this list holds the sale items. Each one costs a separate service call
        // to fetch its sale properties, whose Discount values add up to the per-line discount
        // total.
        var discounts = items.FindAll(ti =>
            ti.Type == (int)TransactionItemTypes.Sale);
        decimal discount = decimal.Zero;
        foreach (var dis in discounts)
        {
            if (model.isPre)
            {
                discount += _invoiceService.GetSalePropOfPreTransactionItem(dis.Id).Discount;
            }
            else
            {
                discount += _invoiceService.GetSalePropOfTransactionItem(dis.Id).Discount;
            }
        }

        // Payment-like items listed on the invoice, including discounts and on-account items as
        // well as cash, cheques, card, deposit and bank.
        var pardakhthaa = items.FindAll(I =>
                I.Type == (int)TransactionItemTypes.Cash ||
                I.Type == (int)TransactionItemTypes.CheckPay ||
                I.Type == (int)TransactionItemTypes.CheckPayReceiveBack ||
                I.Type == (int)TransactionItemTypes.CheckRec ||
                I.Type == (int)TransactionItemTypes.CheckRecPay ||
                I.Type == (int)TransactionItemTypes.CheckRecRecBack ||
                I.Type == (int)TransactionItemTypes.Discount ||
                I.Type == (int)TransactionItemTypes.OnAccount ||
                I.Type == (int)TransactionItemTypes.DebitCard ||
                I.Type == (int)TransactionItemTypes.Deposit ||
                I.Type == (int)TransactionItemTypes.Bank
        )
            .Select(t => new
            {
                نوع = _reportService.GetActionString(t),
                شرح = _reportService.GetDetailString(t),
                مبلغ = Math.Abs(t.Amount),
                مقدار = Converter.ToRialMoneyString(t.Amount)
            }).ToList();

        // BuySell receives the transaction and the pre flag and is then read for Total, TaxRow and
        // DataTablePersian; those members supply the item table and the figures behind the invoice
        // totals.
        BuySell buySell = new BuySell(_invoiceService, _productService,
            _serialService,
            _accountService,
            _departmentService,
            transaction,
            false,
            model.isPre);

        try
        {
            // Title is "pre-invoice" or "invoice" followed by the kind of transaction; a subtype
            // outside the four handled values leaves just the prefix.
            string body = model.isPre ? "پیش فاکتور " : "فاکتور ";
            if (transaction.TransactionSubType == (int)TransactionSubTypes.Purchase)
            {
                body += "خرید";
            }
            else if (transaction.TransactionSubType == (int)TransactionSubTypes.Sale)
            {
                body += "فروش";
            }
            else if (transaction.TransactionSubType == (int)TransactionSubTypes.PurchaseReturn)
            {
                body += "بازگشت از خرید";
            }
            else if (transaction.TransactionSubType == (int)TransactionSubTypes.SaleReturn)
            {
                body += "بازگشت از فروش";
            }

            row["نام_موسسه"] = company.companyName;
            row["کداقتصادی"] = person.TaxId + string.Empty;
            // Certificate number and SSN are joined with "/", so a person with neither still
            // prints a lone "/".
            row["کدملی"] = person.CertificateNumber + "/" + person.SSN + string.Empty;
            row["آدرس"] = _contactService.GetAddressesString(person.id);
            row["تلفن"] = phoneAndTel;
            row["نام_مشتری"] = otherpersonTitle;
            row["کداقتصادی_مشنری"] = otherPerson.TaxId;
            row["کدملی_مشتری"] = otherPerson.CertificateNumber + "/" + otherPerson.SSN;
            row["آدرس_مشتری"] = _contactService.GetAddressesString(otherPerson.id);
            row["تلفن_مشتری"] = phoneAndTelOt;
            row["نوع"] = body;
            row["تاریخ"] = DateTimeHelper.ConvertMiladiToShamsi(transaction.Date);
            row["شماره"] = transaction.ExternalDocNo;
            // The intermediary and marketer are looked up only when their ids are positive;
            // otherwise the cell is empty.
            row["توسط"] = transaction.secPersonId > 0
                ? _personService.GetCompanyOrNameWTitle(_personService.Get(transaction.secPersonId))
                : string.Empty;
            var driver = _driverService.GetDriverOfTransaction(model.InvoiceId);
            // With no driver both names are null, so the cell becomes a single space.
            row["راننده"] = driver?.firstName + " " + driver?.lastName;
            row["تاریخ_چاپ"] = DateTimeHelper.ConvertMiladiToShamsi(DateTime.Now);
            row["بازاریاب"] = transaction.Marketer > 0
                ? _personService.GetCompanyOrName(_personService.Get(transaction.Marketer))
                : string.Empty;
            row["توضیحات"] = transaction.Comment;
            // The invoice subtotal is filled only when there is tax, income/expense lines or an
            // invoice discount; otherwise it is 0. It is |Total| minus the tax parsed from
            // TaxRow.cPRNotes. Example: Total -1,150,000 and tax "150000" give 1,000,000. A tax
            // text that does not parse lands in the catch and sets the cell to 0.
            try
            {
                row["جمع_فاکتور"] = (
                    buySell.TaxRow != null || oayien.Count > 0 || invoiceDiscount != decimal.Zero
                        ? Math.Abs(buySell.Total) -
                          (
                              buySell.TaxRow == null
                                  ? decimal.Zero
                                  : decimal.Parse(buySell.TaxRow.cPRNotes.ToString())
                          )
                        : decimal.Zero
                ).ToString(Converter.NumberFormat);
            }
            catch (Exception)
            {
                row["جمع_فاکتور"] = 0;
            }

            if (buySell.TaxRow != null)
            {
                row["مالیات"] = buySell.TaxRow.cPRNotes;
            }
            else
            {
                row["مالیات"] = "0";
            }

            // Grand total is the absolute value of Total plus the income/expense sum plus the
            // invoice discount, keeping their signs until the end. Example: Total -1000,
            // income/expense 200, discount 0 gives 800. The amount in words uses the same value.
            var total = Math.Abs(buySell.Total + oayien_sum + invoiceDiscount);
            row["تخفیف_اقلام"] = Math.Abs(discount).ToString(Converter.NumberFormat);
            row["تخفیف_فاکتور"] = Math.Abs(invoiceDiscount).ToString(Converter.NumberFormat);
            row["تخفیف_کل"] = (Math.Abs(discount) + Math.Abs(invoiceDiscount)).ToString(Converter.NumberFormat);
            row["جمع_کل"] = (total).ToString(Converter.NumberFormat);
            row["نقدی"] = Math.Abs(cash).ToString(Converter.NumberFormat);
            row["چک"] = Math.Abs(check).ToString(Converter.NumberFormat);
            row["اعتباری"] = Math.Abs(oac).ToString(Converter.NumberFormat);
            row["مبلغ_به_حروف"] = Converter.NumberToFarsiStr(total);

            // balance is the party's current balance; real_balance removes this invoice's
            // on-account amount so the "previous" figure excludes it. Example: balance 5,000 and
            // on-account 3,000 give a previous debt of 2,000 and a total debt of 5,000. A zero
            // value leaves the matching cell unset.
            var balance = transaction.PersonId > 0 ? _personService.GetBalance(transaction.PersonId) : decimal.Zero;
            var real_balance = balance - (model.isPre
                ? _invoiceService.GetPreOnAccountSum(model.InvoiceId)
                : _invoiceService.GetOnAccountSum(model.InvoiceId));
            string fb = real_balance > decimal.Zero ? "بدهی قبلی" :
                real_balance < decimal.Zero ? "طلب قبلی" : string.Empty;
            if (fb != string.Empty)
            {
                row["مانده_قبل"] = fb + ": " + Converter.ToRialMoneyString(Math.Abs(real_balance));
            }

            fb = balance > decimal.Zero ? "کل بدهی" :
                balance < decimal.Zero ? "کل طلب" : string.Empty;
            if (fb != string.Empty)
            {
                row["مانده_کل"] = fb + ": " + Converter.ToRialMoneyString(Math.Abs(balance));
            }

            dataTablePrinterInfo.Rows.Add(row);
        }
        catch (Exception e)
        {
            return Problem(e.Message);
        }

        // Data source names must match those in the .mrt file; the two anonymous lists are turned
        // into DataTables named after the same sources.
        report.RegData("اقلام", buySell.DataTablePersian);
        report.RegData("جزییات", dataTablePrinterInfo);
        report.RegData("درامدهزینه", Converter.ListToDataTable(oayien, "درامدهزینه"));
        report.RegData("پرداختها", Converter.ListToDataTable(pardakhthaa, "پرداختها"));
        report.Render();

        MemoryStream ms = new MemoryStream();

        StiPdfExportSettings stiPdfExportSettings = new StiPdfExportSettings
        {
            PageRange = StiPagesRange.All,
            ImageCompressionMethod = StiPdfImageCompressionMethod.Jpeg,
            AllowEditable = StiPdfAllowEditable.No,
            ImageResolution = 100,
            ImageQuality = 75,
            StandardPdfFonts = false,
            EmbeddedFonts = true,
            UseUnicode = true,
            Compressed = true,
            ExportRtfTextAsImage = false,
            PdfACompliance = false
        };

        // Same process-wide digit option and PDF settings as the statement export; the stream is
        // rewound before being returned.
        StiOptions.Export.Pdf.ConvertDigitsToArabic = true;
        report.ExportDocument(StiExportFormat.Pdf, ms, stiPdfExportSettings);

        var fileName = "invoice.pdf";

        const string contentType = "application/pdf";

        ms.Position = 0;
        return File(ms, contentType, fileName);
    }

    /// <summary>
    /// HTML version of the invoice. It computes the same figures as Invoice but writes them into a
    /// stored HTML template by string replacement and returns the page as content instead of a PDF.
    /// </summary>
    [ResponseCache(NoStore = true, Duration = 0)]
    [Route("/Print/HtmlInvoice")]
    [HttpPost]
    public ActionResult HtmlInvoice([FromBody] PrintInvoiceViewModel model)
    {
        // Without a print id, template 1 is used.
        if (!model.printId.HasValue)
        {
            model.printId = 1;
        }

        var html = _htmlPrintService.Get(model.printId.Value)?.Body;

        if (html == null)
        {
            return BadRequest();
        }

        // Row templates for item lines, income/expense lines and payments are found by trimmed,
        // case-insensitive name. A missing row template becomes an empty string, so that section
        // renders empty instead of failing.
        var htmlRows = _htmlPrintService.GetRows(model.printId.Value);
        var aghlamRow = htmlRows.Where(x => x.Name.Trim().ToLower() == "aghlamRow".ToLower()).FirstOrDefault()?.Body ?? string.Empty;
        var daramadHazineRow = htmlRows.Where(x => x.Name.Trim().ToLower() == "daramadHazineRow".ToLower())
            .FirstOrDefault()?.Body ?? string.Empty;
        var pardakhthaRow = htmlRows.Where(x => x.Name.Trim().ToLower() == "pardakhthaRow".ToLower()).FirstOrDefault()
            ?.Body ?? string.Empty;

        Core.Domian.PreTransaction preTransaction = null;
        Core.Domian.Transaction transaction = null;
        List<Core.Domian.PreTransactionItem> items_pre = new List<Core.Domian.PreTransactionItem>();
        List<Core.Domian.TransactionItem> items = new List<Core.Domian.TransactionItem>();
        // Same loading and pre-invoice conversion as in Invoice; a missing header returns 404.
        if (model.isPre)
        {
            preTransaction = _invoiceService.GetPreTransaction(model.InvoiceId);
            if (preTransaction == null)
            {
                return NotFound();
            }

            items_pre = _invoiceService.GetItemsOfPreTransaction(model.InvoiceId);
        }
        else
        {
            transaction = _invoiceService.GetTransaction(model.InvoiceId);
            if (transaction == null)
            {
                return NotFound();
            }

            items = _invoiceService.GetItemsOfTransaction(model.InvoiceId);
        }

        if (model.isPre)
        {
            transaction = new Core.Domian.Transaction
            {
                amount = preTransaction.amount,
                Comment = preTransaction.Comment,
                Date = preTransaction.Date,
                ExternalDocNo = preTransaction.ExternalDocNo,
                Id = preTransaction.Id,
                Marketer = preTransaction.Marketer,
                Number = preTransaction.Number,
                PersonId = preTransaction.PersonId,
                PersonName = preTransaction.PersonName,
                secPersonId = preTransaction.secPersonId,
                SecPersonName = preTransaction.SecPersonName,
                TransactionSubType = preTransaction.TransactionSubType,
                TransactionType = preTransaction.TransactionType,
                UserId = preTransaction.UserId
            };
            items = new List<Core.Domian.TransactionItem>();
            foreach (var i in items_pre)
            {
                items.Add(new Core.Domian.TransactionItem
                {
                    AccId = i.AccId,
                    Amount = i.Amount,
                    AutoGeneratedItem = i.AutoGeneratedItem,
                    batch = i.batch,
                    Comment = i.Comment,
                    Currency = i.Currency,
                    CurrencyAmount = i.CurrencyAmount,
                    DepartmentId = i.DepartmentId,
                    detailsId = i.detailsId,
                    DetailsType = i.DetailsType,
                    externaldocNo = i.externaldocNo,
                    Id = i.Id,
                    PersonId = i.PersonId,
                    tmpField = i.tmpField,
                    transId = i.transId,
                    Type = i.Type,
                });
            }
        }

        // The HTML uses the internal Number for [شماره], where the PDF uses ExternalDocNo.
        var number = transaction.Number.ToString();

        Core.Domian.Company company = _companyService.GetDefaultCompany();
        var person = _personService.Get(company.personId);
        var otherPerson =
            transaction.PersonId < 1 ? new Core.Domian.Person() : _personService.Get(transaction.PersonId);

        // Same party title rule as in Invoice: "name (company)", or the company alone when the
        // name is empty.
        var otherpersonTitle = _personService.GetFullName(otherPerson).Trim();
        if (!string.IsNullOrEmpty(otherPerson.company?.Trim()))
        {
            if (!string.IsNullOrEmpty(otherpersonTitle))
                otherpersonTitle = otherpersonTitle + " (" + otherPerson.company + ")";
            else
                otherpersonTitle += otherPerson.company;
        }

        var phoneAndTel = _contactService.GetPhoneAndTelContactsString(person.id);
        var phoneAndTelOt = _contactService.GetPhoneAndTelContactsString(otherPerson.id);

        // Same totalling of cash, cheque, invoice discount and on-account items as in Invoice.
        decimal cash = decimal.Zero;
        decimal check = decimal.Zero;
        decimal invoiceDiscount = decimal.Zero;
        decimal oac = decimal.Zero;
        foreach (var item in items)
        {
            if (item.Type == (int)TransactionItemTypes.Cash)
            {
                cash += item.Amount;
            }
            else if (item.Type == (int)TransactionItemTypes.CheckPay ||
                     item.Type == (int)TransactionItemTypes.CheckRecRecBack ||
                     item.Type == (int)TransactionItemTypes.CheckRec ||
                     item.Type == (int)TransactionItemTypes.CheckRecPay ||
                     item.Type == (int)TransactionItemTypes.CheckRecRecBack)
            {
                check += item.Amount;
            }
            else if (item.Type == (int)TransactionItemTypes.Discount)
            {
                invoiceDiscount += item.Amount;
            }
            else if (item.Type == (int)TransactionItemTypes.OnAccount)
            {
                oac += item.Amount;
            }
        }

        // Income/expense lines excluding batch 200, projected with the same property names the row
        // templates read below.
        var oayien = items.FindAll(I =>
                I.Type == (int)TransactionItemTypes.IncomeExpense && I.batch != 200)
            .Select(t => new
            {
                نوع = _reportService.GetActionString(t),
                شرح = _reportService.GetDetailString(t),
                مبلغ = Math.Abs(t.Amount),
                مقدار = Converter.ToRialMoneyString(t.Amount)
            }).ToList();
        var oayien_sum = oayien.Sum(t => t.مبلغ);
        // Per-line discounts come from one sale-property lookup per sale item, from the pre or
        // regular store according to model.isPre.
        var discounts = items.FindAll(ti =>
            ti.Type == (int)TransactionItemTypes.Sale);
        decimal discount = decimal.Zero;
        foreach (var dis in discounts)
        {
            if (model.isPre)
            {
                discount += _invoiceService.GetSalePropOfPreTransactionItem(dis.Id).Discount;
            }
            else
            {
                discount += _invoiceService.GetSalePropOfTransactionItem(dis.Id).Discount;
            }
        }

        var pardakhthaa = items.FindAll(I =>
                I.Type == (int)TransactionItemTypes.Cash ||
                I.Type == (int)TransactionItemTypes.CheckPay ||
                I.Type == (int)TransactionItemTypes.CheckPayReceiveBack ||
                I.Type == (int)TransactionItemTypes.CheckRec ||
                I.Type == (int)TransactionItemTypes.CheckRecPay ||
                I.Type == (int)TransactionItemTypes.CheckRecRecBack ||
                I.Type == (int)TransactionItemTypes.Discount ||
                I.Type == (int)TransactionItemTypes.OnAccount ||
                I.Type == (int)TransactionItemTypes.DebitCard ||
                I.Type == (int)TransactionItemTypes.Deposit ||
                I.Type == (int)TransactionItemTypes.Bank
        )
            .Select(t => new
            {
                نوع = _reportService.GetActionString(t),
                شرح = _reportService.GetDetailString(t),
                مبلغ = Math.Abs(t.Amount),
                مقدار = Converter.ToRialMoneyString(t.Amount)
            }).ToList();

        // BuySell supplies Total, TaxRow and the item DataTable whose columns the item row
        // template is filled from.
        BuySell buySell = new BuySell(_invoiceService, _productService,
            _serialService,
            _accountService,
            _departmentService,
            transaction,
            false,
            model.isPre);

        // Text from the database is HTML-encoded before insertion. Dates and numbers produced by
        // the helpers and fixed strings are inserted as they are. Each Replace affects every
        // occurrence of its placeholder in the template.
        html = html.Replace("[نام_موسسه]", WebUtility.HtmlEncode(company.companyName));
        html = html.Replace("[کدملی]", WebUtility.HtmlEncode(person.CertificateNumber + "/" + person.SSN));
        html = html.Replace("[آدرس]", WebUtility.HtmlEncode(_contactService.GetAddressesString(person.id)));
        html = html.Replace("[تلفن]", WebUtility.HtmlEncode(phoneAndTel));
        html = html.Replace("[نام_مشتری]", WebUtility.HtmlEncode(otherpersonTitle));
        html = html.Replace("[کداقتصادی_مشنری]", WebUtility.HtmlEncode(otherPerson.TaxId));
        html = html.Replace("[کدملی_مشتری]", WebUtility.HtmlEncode(otherPerson.CertificateNumber + "/" + otherPerson.SSN));
        html = html.Replace("[آدرس_مشتری]", WebUtility.HtmlEncode(_contactService.GetAddressesString(otherPerson.id)));
        html = html.Replace("[تلفن_مشتری]", WebUtility.HtmlEncode(phoneAndTelOt));
        // The HTML title carries only the pre-invoice or invoice prefix, with no transaction kind
        // appended.
        html = html.Replace("[نوع]", model.isPre ? "پیش فاکتور " : "فاکتور ");
        html = html.Replace("[تاریخ]", DateTimeHelper.ConvertMiladiToShamsi(transaction.Date));
        html = html.Replace("[شماره]", WebUtility.HtmlEncode(number));
        html = html.Replace("[توسط]", WebUtility.HtmlEncode(transaction.secPersonId > 0
            ? _personService.GetCompanyOrNameWTitle(_personService.Get(transaction.secPersonId))
            : string.Empty));
        var driver = _driverService.GetDriverOfTransaction(model.InvoiceId);
        html = html.Replace("[راننده]", WebUtility.HtmlEncode(driver?.firstName + " " + driver?.lastName));
        html = html.Replace("[تاریخ_چاپ]", DateTimeHelper.ConvertMiladiToShamsi(DateTime.Now));
        html = html.Replace("[بازاریاب]", WebUtility.HtmlEncode(transaction.Marketer > 0
            ? _personService.GetCompanyOrName(_personService.Get(transaction.Marketer))
            : string.Empty));
        html = html.Replace("[توضیحات]", WebUtility.HtmlEncode(transaction.Comment));
        // Subtotal rule as in Invoice: |Total| minus the parsed tax, only when tax, income/expense
        // lines or an invoice discount exist; a tax text that fails to parse gives "0".
        try
        {
            html = html.Replace("[جمع_فاکتور]",
                (
                    buySell.TaxRow != null || oayien.Count > 0 || invoiceDiscount != decimal.Zero
                        ? Math.Abs(buySell.Total) -
                          (
                              buySell.TaxRow == null
                                  ? decimal.Zero
                                  : decimal.Parse(buySell.TaxRow.cPRNotes.ToString())
                          )
                        : decimal.Zero
                ).ToString(Converter.NumberFormat)
            );
        }
        catch (Exception)
        {
            html = html.Replace("[جمع_فاکتور]", "0");
        }

        if (buySell.TaxRow != null)
        {
            html = html.Replace("[مالیات]", WebUtility.HtmlEncode(buySell.TaxRow.cPRNotes));
        }
        else
        {
            html = html.Replace("[مالیات]", "0");
        }


        // Grand total, discount and payment figures follow the same formulas as the PDF invoice
        // and are formatted with Converter.NumberFormat.
        var total = Math.Abs(buySell.Total + oayien_sum + invoiceDiscount);
        html = html.Replace("[تخفیف_اقلام]", Math.Abs(discount).ToString(Converter.NumberFormat));
        html = html.Replace("[تخفیف_فاکتور]", Math.Abs(invoiceDiscount).ToString(Converter.NumberFormat));
        html = html.Replace("[تخفیف_کل]", (Math.Abs(discount) + Math.Abs(invoiceDiscount)).ToString(Converter.NumberFormat));
        html = html.Replace("[جمع_کل]", (total).ToString(Converter.NumberFormat));
        html = html.Replace("[نقدی]", Math.Abs(cash).ToString(Converter.NumberFormat));
        html = html.Replace("[چک]", Math.Abs(check).ToString(Converter.NumberFormat));
        html = html.Replace("[اعتباری]", Math.Abs(oac).ToString(Converter.NumberFormat));
        html = html.Replace("[مبلغ_به_حروف]", Converter.NumberToFarsiStr(total));

        // Previous and total balance labels are derived as in Invoice, but here the placeholder is
        // always replaced, with an empty string when the balance is zero, so no bracketed token is
        // left in the page.
        var balance = transaction.PersonId > 0 ? _personService.GetBalance(transaction.PersonId) : decimal.Zero;
        var real_balance = balance - (model.isPre
            ? _invoiceService.GetPreOnAccountSum(model.InvoiceId)
            : _invoiceService.GetOnAccountSum(model.InvoiceId));
        string fb = real_balance > decimal.Zero ? "بدهی قبلی" :
            real_balance < decimal.Zero ? "طلب قبلی" : string.Empty;
        if (fb != string.Empty)
        {
            html = html.Replace("[مانده_قبل]",
                fb + ": " + Converter.ToRialMoneyString(Math.Abs(real_balance)));
        }
        else
        {
            html = html.Replace("[مانده_قبل]", string.Empty);
        }

        fb = balance > decimal.Zero ? "کل بدهی" :
            balance < decimal.Zero ? "کل طلب" : string.Empty;
        if (fb != string.Empty)
        {
            html = html.Replace("[مانده_کل]",
                fb + ": " + Converter.ToRialMoneyString(Math.Abs(balance)));
        }
        else
        {
            html = html.Replace("[مانده_کل]", string.Empty);
        }

        // Builds one copy of the item row template per item line. Each column is read by name, so
        // a column missing from BuySell's table throws, and nothing here catches it.
        var rowData = string.Empty;
        foreach (System.Data.DataRow dataRow in buySell.DataTablePersian.Rows)
        {
            if (dataRow != null)
            {
                var _aghlamRow = aghlamRow;
                _aghlamRow = _aghlamRow.Replace("[کدکالا]", WebUtility.HtmlEncode(dataRow["کدکالا"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[نام_کالا]", WebUtility.HtmlEncode(dataRow["نام_کالا"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[تعداد]", WebUtility.HtmlEncode(dataRow["تعداد"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[واحد]", WebUtility.HtmlEncode(dataRow["واحد"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_واحد]", WebUtility.HtmlEncode(dataRow["قیمت_واحد"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_کل]", WebUtility.HtmlEncode(dataRow["قیمت_کل"].ToString()));
                // Tokens such as [تخفیف] and [تخفیف_کل] do not interfere with each other because
                // the closing bracket is part of each token.
                _aghlamRow = _aghlamRow.Replace("[تخفیف]", WebUtility.HtmlEncode(dataRow["تخفیف"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[تخفیف_کل]", WebUtility.HtmlEncode(dataRow["تخفیف_کل"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[مالیات_کل]", WebUtility.HtmlEncode(dataRow["مالیات_کل"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قابل_پرداخت]", WebUtility.HtmlEncode(dataRow["قابل_پرداخت"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[مقدار_واحد]", WebUtility.HtmlEncode(dataRow["مقدار_واحد"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_خرده]", WebUtility.HtmlEncode(dataRow["قیمت_خرده"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_پس_از_تخفیف]", WebUtility.HtmlEncode(dataRow["قیمت_پس_از_تخفیف"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_خرده_پس_از_تخفیف]", WebUtility.HtmlEncode(dataRow["قیمت_خرده_پس_از_تخفیف"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_عمده_پس_از_تخفیف]", WebUtility.HtmlEncode(dataRow["قیمت_عمده_پس_از_تخفیف"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_کل_بدون_تخفیف]", WebUtility.HtmlEncode(dataRow["قیمت_کل_بدون_تخفیف"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[جمع_مبلغ_کل_بعلاوه_مالیات_و_عوارض]",
                    WebUtility.HtmlEncode(dataRow["جمع_مبلغ_کل_بعلاوه_مالیات_و_عوارض"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[توضیحات]", WebUtility.HtmlEncode(dataRow["توضیحات"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[شرح]", WebUtility.HtmlEncode(dataRow["شرح"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[بخش]", WebUtility.HtmlEncode(dataRow["بخش"].ToString()));
                _aghlamRow = _aghlamRow.Replace("[قیمت_عمده]", WebUtility.HtmlEncode(dataRow["قیمت_عمده"].ToString()));
                rowData += _aghlamRow;
            }
        }

        // Payment rows fill type, description and signed formatted amount, encoded, plus the
        // absolute amount as a raw decimal string.
        var pardakhthaRowData = string.Empty;
        foreach (var item in pardakhthaa)
        {
            var _pardakhthaRow = pardakhthaRow;
            _pardakhthaRow = _pardakhthaRow.Replace("[مقدار]", WebUtility.HtmlEncode(item.مقدار));
            _pardakhthaRow = _pardakhthaRow.Replace("[شرح]", WebUtility.HtmlEncode(item.شرح));
            _pardakhthaRow = _pardakhthaRow.Replace("[نوع]", WebUtility.HtmlEncode(item.نوع));
            _pardakhthaRow = _pardakhthaRow.Replace("[مبلغ]", item.مبلغ.ToString());
            pardakhthaRowData += _pardakhthaRow;
        }

        // Income/expense rows use the same four tokens as payment rows, from their own row
        // template.
        var daramadHazineRowData = string.Empty;
        foreach (var item in oayien)
        {
            var _daramadHazineRow = daramadHazineRow;
            _daramadHazineRow = _daramadHazineRow.Replace("[مقدار]", WebUtility.HtmlEncode(item.مقدار));
            _daramadHazineRow = _daramadHazineRow.Replace("[شرح]", WebUtility.HtmlEncode(item.شرح));
            _daramadHazineRow = _daramadHazineRow.Replace("[نوع]", WebUtility.HtmlEncode(item.نوع));
            _daramadHazineRow = _daramadHazineRow.Replace("[مبلغ]", item.مبلغ.ToString());
            daramadHazineRowData += _daramadHazineRow;
        }

        // Row blocks are inserted only after all header tokens are replaced, so header
        // replacements never touch the item, payment or income/expense text.
        html = html.Replace("[درامدهزینه]", daramadHazineRowData);
        html = html.Replace("[پرداختها]", pardakhthaRowData);
        html = html.Replace("[اقلام]", rowData);

        return Content(html);
    }

    /// <summary>
    /// HTML version of the person statement. It fills template 2 by default, computes the same
    /// totals as SuratHesabShakhs and expands one row template per statement line.
    /// </summary>
    [ResponseCache(NoStore = true, Duration = 0)]
    [Route("/Print/SuratHesabShakhsHtml")]
    [HttpPost]
    public ActionResult SuratHesabShakhsHtml([FromBody] ReportGetSuratHesabShakhsViewModel model)
    {
        if (!model.PrintId.HasValue)
        {
            model.PrintId = 2;
        }

        var html = _htmlPrintService.Get(model.PrintId.Value)?.Body;

        if (html == null)
        {
            // Unlike the invoice, this returns a message with the 400 so the caller can tell the
            // template is missing.
            return BadRequest("HtmlPrint not found");
        }

        var htmlRows = _htmlPrintService.GetRows(model.PrintId.Value);
        // The row template is matched by the exact, case-sensitive name "SuratRow"; if it is
        // absent, every row expands to nothing.
        var suratRows = htmlRows.Where(x => x.Name == "SuratRow").FirstOrDefault()?.Body ?? string.Empty;

        List<SuratHesabShakhsModel> data = _reportService.GetSuratHesabShakhs(model.PersonId,
            model.FromDate,
            model.ToDate,
            model.ShowDetails,
            model.ShowSummery,
            model.BranchId);
        // With no statement rows the response is empty content rather than the template with blank
        // fields.
        if (data == null || !data.Any()) return Content(string.Empty);

        var company = _companyService.GetDefaultCompany();

        // Work phones are joined with spaces and work addresses with "---", exactly as in the PDF
        // statement.
        var phone_tell = string.Empty;
        var address = string.Empty;
        var contacts = _contactService.GetContactsOfPerson(model.PersonId);
        if (contacts != null && contacts.Count > 0)
        {
            foreach (var contact in contacts)
            {
                if (contact.type == (int)ContactType.TelWork)
                {
                    phone_tell += contact.contactValue + " ";
                }
                else if (contact.type == (int)ContactType.AddressWork)
                {
                    address += contact.contactValue + "---";
                }
            }
        }

        var body = "صورتحساب شخص - " + _personService.GetFullName(_personService.Get(model.PersonId)) +
                   " از تاریخ: " + DateTimeHelper.ConvertMiladiToShamsi(model.FromDate) +
                   " تا: " + DateTimeHelper.ConvertMiladiToShamsi(model.ToDate);

        html = html.Replace("[نام_موسسه]", WebUtility.HtmlEncode(company.companyName));
        html = html.Replace("[آدرس]", WebUtility.HtmlEncode(address));
        html = html.Replace("[تلفن]", WebUtility.HtmlEncode(phone_tell));
        html = html.Replace("[سربرگ]", WebUtility.HtmlEncode(body));
        html = html.Replace("[تاریخ_چاپ]", DateTimeHelper.ConvertMiladiToShamsi(DateTime.Now));

        // Same parsing and totalling as SuratHesabShakhs: stripped commas and parentheses, zero on
        // parse failure, a running sum over all rows, and the id -2 row taken as the opening
        // balance.
        decimal sum = decimal.Zero;
        decimal debit_all = decimal.Zero;
        decimal credit_all = decimal.Zero;
        decimal balance = decimal.Zero;

        for (int i = 0; i < data.Count; i++)
        {
            var d = data[i];
            decimal debit = decimal.Zero;
            decimal credit = decimal.Zero;

            try
            {
                debit = Convert.ToDecimal(
                    d.debit.Replace(",", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty));
            }
            catch
            {
                debit = decimal.Zero;
            }

            try
            {
                credit = Convert.ToDecimal(
                    d.credit.Replace(",", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty));
            }
            catch
            {
                credit = decimal.Zero;
            }

            sum = sum + debit - credit;

            if (d.id != -2)
            {
                if (debit > decimal.Zero)
                {
                    debit_all += debit;
                }
                else
                {
                    credit_all += credit;
                }
            }
            else
            {
                balance = debit != decimal.Zero ? debit : (-1 * credit);
            }
        }

        // These header totals go into the template before the rows are inserted, so a token like
        // [مانده], which also appears in the row template, is filled here only in the header.
        html = html.Replace("[مانده_قبل]", Converter.ToRialMoneyString(balance));
        html = html.Replace("[جمع_بدهکار]", Converter.ToRialMoneyString(credit_all));
        html = html.Replace("[جمع_بستانکار]", Converter.ToRialMoneyString(debit_all));
        html = html.Replace("[مانده]", Converter.ToRialMoneyString(sum));

        // Rows are numbered from 1 in data order through the pre-increment of radif, and every
        // text field is HTML-encoded.
        var rows = string.Empty;
        var radif = 0;
        foreach (var d in data)
        {
            var row = suratRows;
            row = row.Replace("[ردیف]", (++radif).ToString());
            row = row.Replace("[تاریخ]", WebUtility.HtmlEncode(d.date));
            row = row.Replace("[سریال_سند]", WebUtility.HtmlEncode(d.transid));
            row = row.Replace("[سند]", WebUtility.HtmlEncode(d.number));
            row = row.Replace("[شماره]", WebUtility.HtmlEncode(d.externaldocno));
            row = row.Replace("[عملیات]", WebUtility.HtmlEncode(d.transactionsubtype));
            row = row.Replace("[شرح]", WebUtility.HtmlEncode(d.description));
            row = row.Replace("[توضیحات]", WebUtility.HtmlEncode(d.comment));
            row = row.Replace("[بدهکار]", WebUtility.HtmlEncode(d.credit));
            row = row.Replace("[بستانکار]", WebUtility.HtmlEncode(d.debit));
            row = row.Replace("[تشخیص]", WebUtility.HtmlEncode(d.sumSign));
            row = row.Replace("[مانده]", WebUtility.HtmlEncode(d.sum));
            rows += row;
        }

        // All expanded rows replace a single [ردیف_صورت] token; a template without that token
        // shows no rows.
        html = html.Replace("[ردیف_صورت]", rows);

        return Content(html);
    }
}
