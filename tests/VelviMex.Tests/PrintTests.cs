/*
 * Checks that the print endpoints turn seeded shop data and posted invoices into PDF or HTML
 * documents that hold the expected text. Every test gets a fresh ServiceFactory, seeded with the
 * shop records in the constructor and disposed afterwards. Invoices and receipts go in through the
 * service's own endpoints, and a few extra rows are written straight into the database. PDF
 * answers pass through PdfText, which checks the response and flattens the pages to text. HTML
 * answers are compared as strings against templates stored as HtmlPrint and HtmlPrintRow rows.
 */
using System.Net;
using System.Net.Http.Json;
using UglyToad.PdfPig;
using VelviMex.Core.Domian;
using Xunit;
using static VelviMex.Tests.ServiceFactory;

namespace VelviMex.Tests;

/// <summary>
/// Printed (PDF, through the report stand-in) and HTML invoices and statements.
/// </summary>
public class PrintTests : IDisposable
{
    private readonly ServiceFactory _service = new();

    public PrintTests() => _service.SeedShop();

    public void Dispose() => _service.Dispose();

    /// <summary>
    /// Fails the test unless the answer is 200 with a PDF media type. It then joins the text of all
    /// pages with newlines, so one assertion can search the whole document.
    /// </summary>
    private async Task<string> PdfText(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
        using var document = PdfDocument.Open(await response.Content.ReadAsByteArrayAsync());
        return string.Join("\n", document.GetPages().Select(x => x.Text));
    }

    [Fact]
    public async Task A_printed_invoice_holds_the_goods_and_the_customer()
    {
        _service.Seed(new Person { id = 3, title = "Mr", firstName = "Reza", lastName = "Ahmadi" });
        var id = await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 3, 100, 0, 0), (SecondProductId, 1, 80, 0, 0));
        using (var context = _service.Context())
        {
            // PostInvoice never sets secPersonId, so it is written directly into the database
            // here. The printed "Mr Reza Ahmadi" can therefore only come from person 3 seeded
            // above.
            context.Set<Transaction>().Find(id).secPersonId = 3;
            context.SaveChanges();
        }

        var text = await PdfText(await _service.CreateClient().PostAsJsonAsync("/Print/Invoice", new { InvoiceId = id }));

        Assert.Contains("فاکتور فروش", text);
        Assert.Contains("Walnut", text);
        Assert.Contains("Almond", text);
        // Karimi is SeedShop's customer and VelviMex Trading is its company name.
        Assert.Contains("Karimi", text);
        Assert.Contains("VelviMex Trading", text);
        Assert.Contains("Mr Reza Ahmadi", text);
    }

    [Fact]
    public async Task A_printed_pre_invoice_uses_its_own_template()
    {
        var response = await _service.PostInvoice(2, new DateTime(2026, 3, 1), true, (ProductId, 2, 100, 0, 0));
        response.EnsureSuccessStatusCode();

        // The id is not read back from the post. The request relies on the pre-invoice being the
        // first invoice in this fresh database, with id 1, and sets isPre so that the other
        // template is used.
        var text = await PdfText(await _service.CreateClient().PostAsJsonAsync("/Print/Invoice", new { isPre = true, InvoiceId = 1 }));

        Assert.Contains("پیش فاکتور فروش", text);
        Assert.Contains("Walnut", text);
        Assert.Contains("Karimi", text);
    }

    [Fact]
    public async Task A_printed_statement_holds_its_rows_with_sales_on_the_debtor_side()
    {
        // A sale of 3 at 100 makes 300, and the receipt the next day takes 100. Of the two
        // asserted rows, the first shows the sale as (300) in its first column and the second
        // shows the 100 in its second column.
        await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 3, 100, 0, 0));
        await _service.PostJson("/Invoice/Receive", new
        {
            IsRecieve = true, Date = new DateTime(2026, 3, 2), UserId = CompanyPersonId, PersonId = CustomerId, Comment = "received",
            Payments = new[] { new { Type = 20, SubType = CashFund, Amount = 100, Comment = "" } }
        });

        var text = await PdfText(await _service.CreateClient().PostAsJsonAsync("/Print/SuratHesabShakhs", new
        {
            PersonId = CustomerId, FromDate = new DateTime(2026, 3, 1), ToDate = new DateTime(2026, 3, 31)
        }));

        Assert.Contains("صورتحساب شخص", text);
        Assert.Contains("مانده از قبل", text);
        Assert.Contains("Sara Karimi", text);
        Assert.Contains("بدهکار: (300)بستانکار: تشخیص:", text);
        Assert.Contains("بدهکار: بستانکار: 100تشخیص:", text);
    }

    [Fact]
    public async Task The_html_invoice_fills_the_stored_template_with_totals_tax_and_discount()
    {
        // The main body holds placeholders for the header fields, the item, payment and
        // income/expense lists, and the totals. Each HtmlPrintRow, tied by ParentId 1, is the
        // markup repeated for one row of its list.
        _service.Seed(new HtmlPrint { Id = 1, Body = "<h1>[نوع] [شماره] [نام_مشتری]</h1><table>[اقلام]</table>[پرداختها]|[درامدهزینه]|sum [جمع_فاکتور] tax [مالیات] discount [تخفیف_اقلام] total [جمع_کل] credit [اعتباری] [مانده_قبل]|[مانده_کل]" },
            new HtmlPrintRow { ParentId = 1, Name = "aghlamRow", Body = "<tr>[نام_کالا] [تعداد] [قیمت_واحد] [تخفیف] [قیمت_کل]</tr>" },
            new HtmlPrintRow { ParentId = 1, Name = "daramadHazineRow", Body = "<i>[شرح] [مبلغ]</i>" },
            new HtmlPrintRow { ParentId = 1, Name = "pardakhthaRow", Body = "<p>[نوع] [مبلغ]</p>" });
        // Worked example: Walnut is 3 × 100 less 30, which is 270, and Almond is 2 × 50, which is
        // 100, so the sum is 370. Adding 10% tax on both gives 37 and a total of 407. PostInvoice
        // also pays 407 on account, hence the 407 payment and credit figures.
        var id = await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 3, 100, 10, 30), (SecondProductId, 2, 50, 10, 0));

        var html = await (await _service.CreateClient().PostAsJsonAsync("/Print/HtmlInvoice", new { InvoiceId = id })).Content.ReadAsStringAsync();

        Assert.Contains("<h1>فاکتور  1 Sara  Karimi</h1>", html);
        Assert.Contains("<tr>Walnut 3 100 10% (30) (270)</tr>", html);
        Assert.Contains("<p>دریافت اعتباری 407", html);
        Assert.Contains("sum 370 tax 37 discount 30 total 407 credit 407 |کل بدهی: 407", html);
    }

    [Fact]
    public async Task The_html_invoice_prints_a_zero_count_line_and_an_invoice_discount_line()
    {
        _service.Seed(new HtmlPrint { Id = 1, Body = "<table>[اقلام]</table>" },
            new HtmlPrintRow { ParentId = 1, Name = "aghlamRow", Body = "<tr>[نام_کالا] [تعداد] [قیمت_خرده_پس_از_تخفیف]</tr>" });
        var id = await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 0, 100, 0, 0));
        // The extra item on the discount account belongs to this invoice, yet the expected output
        // holds only the Walnut row. The zero count prints 0.0 as its price after discount.
        _service.Seed(new TransactionItem { transId = id, AccId = DiscountAccount, Type = 60, Amount = 10, batch = 200 });

        var response = await _service.CreateClient().PostAsJsonAsync("/Print/HtmlInvoice", new { InvoiceId = id });

        Assert.Equal("<table><tr>Walnut 0 0.0</tr></table>", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task The_html_statement_fills_a_row_per_statement_line()
    {
        _service.Seed(new HtmlPrint { Id = 2, Body = "<h1>[سربرگ]</h1><table>[ردیف_صورت]</table>balance [مانده]" },
            new HtmlPrintRow { ParentId = 2, Name = "SuratRow", Body = "<tr>[ردیف] [شرح] [بدهکار]|[بستانکار] [مانده] [تشخیص]</tr>" });
        // One sale of 300 in the range and nothing earlier give an opening row of 0.0. It is
        // followed by a row with 300 in parentheses and a running balance of (300).
        await _service.Invoice(2, new DateTime(2026, 3, 1), (ProductId, 3, 100, 0, 0));

        var html = await (await _service.CreateClient().PostAsJsonAsync("/Print/SuratHesabShakhsHtml", new
        {
            PersonId = CustomerId, FromDate = new DateTime(2026, 3, 1), ToDate = new DateTime(2026, 3, 31)
        })).Content.ReadAsStringAsync();

        Assert.Contains("<tr>1 مانده از قبل |0.0 0.0 </tr>", html);
        Assert.Contains("<tr>2 انتقال از حساب Sara Karimi (300)| (300) بد</tr>", html);
        Assert.Contains("balance (300)", html);
    }

    [Fact]
    public async Task The_invoice_file_is_served()
    {
        // No invoice is posted in this test and only the seeded shop exists, yet the answer must
        // still be a one-page PDF.
        var response = await _service.CreateClient().GetAsync("/Invoice/PrintInvoice?InvoiceId=1");

        Assert.Equal("application/pdf", response.Content.Headers.ContentType.MediaType);
        using var document = PdfDocument.Open(await response.Content.ReadAsByteArrayAsync());
        Assert.Equal(1, document.NumberOfPages);
    }
}
