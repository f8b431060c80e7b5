/*
 * Each public method opens a fresh VelviMexContext, pulls joined item-and-transaction rows through
 * Items, filters them on the server, then groups, sums and shapes them in memory after
 * AsEnumerable. Balances are grouped or running sums of TransactionItem.Amount per account;
 * persons share one ledger account, PersonsLedger, and are told apart by the item's PersonId,
 * while stock comes from goods items joined to SaleProp by detailsId. Paged results are built as a
 * full list first and then handed to PagedList with the page index and size.
 */
using System.Globalization;
using Microsoft.Extensions.Configuration;
using VelviMex.Core.Domian;
using VelviMex.Core.Enums;
using VelviMex.Core.Helpers;
using VelviMex.Core.Models;
using VelviMex.Core.Models.Reports;
using VelviMex.Data.DataBaseContext;

namespace VelviMex.Data.Repositories
{
    /// <summary>
    /// Computes the reports from the stored transactions. "Up to a date" takes the items of
    /// transactions dated on or before the end of that day; a date range takes the whole of its
    /// last day. Amounts go out as plain invariant numbers, which ReportService formats.
    /// A person's statement rows carry the ledger amounts negated: what makes the person owe
    /// more is negative, which ReportService and the prints read as the debtor side.
    /// </summary>
    public class ReportRepository : IReportRepository
    {
        /// <summary>
        /// Account id of the ledger that all persons' items post to; a person is picked out by the
        /// item's PersonId.
        /// </summary>
        private const int PersonsLedger = 43;
        /// <summary>
        /// Item Type of goods lines, which carry a SaleProp through detailsId and, in the stock
        /// report, the product id in PersonId.
        /// </summary>
        private const int GoodsLine = (int)TransactionItemTypes.Sale;

        private readonly IConfiguration _configuration;
        private readonly IProductPriceRepository _productPriceRepository;

        public ReportRepository(IConfiguration configuration, IProductPriceRepository productPriceRepository)
        {
            _configuration = configuration;
            _productPriceRepository = productPriceRepository;
        }

        /// <summary>
        /// Up to 28 decimal places with trailing zeros dropped and no group separator, e.g.
        /// 1250.500 gives "1250.5" and -3.000 gives "-3"; a decimal's scale never exceeds 28, so no
        /// digit is lost.
        /// </summary>
        private static string Number(decimal value) => value.ToString("0.############################", CultureInfo.InvariantCulture);

        /// <summary>
        /// Query shape that pairs an item with its transaction so later filters can test both.
        /// </summary>
        private class Line
        {
            public TransactionItem Item { get; set; }
            public Transaction Transaction { get; set; }
        }

        /// <summary>
        /// The items of transactions dated from fromDate up to, not including, before.
        /// </summary>
        private static IQueryable<Line> Items(VelviMexContext context, DateTime fromDate, DateTime before)
        {
            // Inner join, so an item whose transId matches no transaction is left out; the
            // half-open range lets EndOf(date) take in every time of that day.
            return from item in context.Set<TransactionItem>()
                   join transaction in context.Set<Transaction>() on item.transId equals transaction.Id
                   where transaction.Date >= fromDate && transaction.Date < before
                   select new Line { Item = item, Transaction = transaction };
        }

        /// <summary>
        /// Midnight that starts the next day, e.g. 14:30 on one day gives 00:00 of the next, used
        /// as the exclusive end of a range.
        /// </summary>
        private static DateTime EndOf(DateTime date) => date.Date.AddDays(1);

        /// <summary>
        /// debitOrCredit 1 keeps positive balances, 2 keeps negative ones, and any other value
        /// keeps all, zero included; e.g. a balance of -40 passes for 2 and 0 but not for 1.
        /// </summary>
        private static bool Keep(decimal balance, int debitOrCredit)
        {
            return debitOrCredit == 1 ? balance > 0 : debitOrCredit == 2 ? balance < 0 : true;
        }

        /// <summary>
        /// Sums Amount per account over all items up to the end of date, grouping in memory after
        /// AsEnumerable; an account with no items gets no key, which callers read as 0 through
        /// GetValueOrDefault.
        /// </summary>
        private static Dictionary<int, decimal> Balances(VelviMexContext context, List<int> accountIds, DateTime date)
        {
            return Items(context, DateTime.MinValue, EndOf(date))
                .Where(x => accountIds.Contains(x.Item.AccId))
                .Select(x => x.Item)
                .AsEnumerable()
                .GroupBy(x => x.AccId)
                .ToDictionary(x => x.Key, x => x.Sum(i => i.Amount));
        }

        public List<HesabBankModel> GetHesabBank(DateTime date)
        {
            using var context = new VelviMexContext(_configuration);
            // Banks come in id order and each is listed even with no items; among the amount
            // fields only balance is filled, so debt and sum stay null.
            var banks = context.Set<Account>().Where(x => x.DataType == (int)AccountDataTypes.Bank).OrderBy(x => x.id).ToList();
            var balances = Balances(context, banks.Select(x => x.id).ToList(), date);
            return banks.Select(x => new HesabBankModel
            {
                Name = x.Name,
                Number = x.number,
                comment = x.Comment,
                balance = Number(balances.GetValueOrDefault(x.id))
            }).ToList();
        }

        public List<HesabNaghdiModel> GetHesabNaghdi(DateTime date, int debitOrCredit)
        {
            using var context = new VelviMexContext(_configuration);
            // Unlike GetHesabBank, the funds pass through Keep, so debitOrCredit 1 or 2 drops
            // funds whose balance is zero or on the other side.
            var funds = context.Set<Account>().Where(x => x.DataType == (int)AccountDataTypes.Cash && x.ParentId == 34 && x.AccAccountType == (int)AccAccountTypes.Cash).OrderBy(x => x.id).ToList();
            var balances = Balances(context, funds.Select(x => x.id).ToList(), date);
            return funds.Where(x => Keep(balances.GetValueOrDefault(x.id), debitOrCredit)).Select(x => new HesabNaghdiModel
            {
                Name = x.Name,
                Number = x.number,
                comment = x.Comment,
                balance = Number(balances.GetValueOrDefault(x.id))
            }).ToList();
        }

        public IPagedList<HesabShakhsModel> GetHesabShakhs(int pageIndex, int pageSize, int departmentId, DateTime date, int debitOrCredit)
        {
            using var context = new VelviMexContext(_configuration);
            // departmentId 0 means all departments. In memory, each person's Balance is the sum of
            // their ledger amounts and LastDate the latest transaction date up to the end of date,
            // and rows come out in PersonId order.
            var rows = Items(context, DateTime.MinValue, EndOf(date))
                .Where(x => x.Item.AccId == PersonsLedger && (departmentId == 0 || x.Item.DepartmentId == departmentId))
                .Select(x => new { x.Item.PersonId, x.Item.Amount, x.Transaction.Date })
                .AsEnumerable()
                .GroupBy(x => x.PersonId)
                .Select(x => new { PersonId = x.Key, Balance = x.Sum(i => i.Amount), LastDate = x.Max(i => i.Date) })
                .Where(x => Keep(x.Balance, debitOrCredit))
                .OrderBy(x => x.PersonId)
                .ToList();
            var personIds = rows.Select(x => x.PersonId).ToList();
            // Persons are loaded in one query for the kept ids only.
            var persons = context.Set<Person>().Where(x => personIds.Contains(x.id)).ToDictionary(x => x.id);
            var list = rows.Select(x =>
            {
                // A PersonId with no Person row still gives a row, with empty name fields taken
                // from a blank Person.
                var person = persons.GetValueOrDefault(x.PersonId) ?? new Person();
                // A positive balance fills credit, a negative one fills debit with its minus sign
                // kept, and zero fills neither; e.g. -250 gives debit "-250", credit "" and Sum
                // "-250".
                return new HesabShakhsModel
                {
                    Name = person.firstName,
                    Lastname = person.lastName,
                    nickname = person.nickName,
                    Company = person.company,
                    PersonId = x.PersonId.ToString(),
                    Number = person.Code,
                    credit = x.Balance > 0 ? Number(x.Balance) : "",
                    debit = x.Balance < 0 ? Number(x.Balance) : "",
                    Sum = Number(x.Balance),
                    LastTransactionDate = DateTimeHelper.ConvertMiladiToShamsi(x.LastDate)
                };
            }).ToList();
            // Every matching person is computed before paging, so the page size does not bound the
            // work.
            return new PagedList<HesabShakhsModel>(list, pageIndex, pageSize);
        }

        public IPagedList<MojudiKalaModel> GetMojudiKala(int pageIndex, int pageSize, int groupId, int storeId, DateTime date, int stockState)
        {
            using var context = new VelviMexContext(_configuration);
            // With groupId 0 the next filter keeps every product whatever this list holds.
            var productIds = context.Set<ProductInGroup>().Where(x => x.GroupID == groupId).Select(x => x.ProductID).ToList();
            var products = context.Set<Product>().Where(x => groupId == 0 || productIds.Contains(x.Id)).OrderBy(x => x.Id).ToList();
            // Goods items up to the end of date, from one store account unless storeId is 0,
            // joined to SaleProp for count and price; ToLookup keys them by the product id that
            // goods items carry in PersonId, and a product with no lines gets an empty group, so
            // its count sums to 0.
            var lines = (from line in Items(context, DateTime.MinValue, EndOf(date))
                         join saleProp in context.Set<SaleProp>() on line.Item.detailsId equals saleProp.Id
                         where line.Item.Type == GoodsLine && (storeId == 0 || line.Item.AccId == storeId)
                         select new { ProductId = line.Item.PersonId, line.Transaction.Date, line.Item.Id, saleProp.Count, saleProp.UnitPrice })
                .AsEnumerable()
                .ToLookup(x => x.ProductId);
            // The same name goes on every row: empty for all stores, and null if storeId matches
            // no account.
            var storeName = storeId == 0 ? "" : context.Set<Account>().Where(x => x.id == storeId).Select(x => x.Name).FirstOrDefault();

            // stockState 3 keeps zero stock, 4 positive and 5 negative; any other value keeps
            // every product. E.g. a product with lines +10 and -12 has count -2 and shows only for
            // 5 or an unfiltered state.
            var list = products.Select(product => new { product, count = lines[product.Id].Sum(x => x.Count) })
                .Where(x => stockState == 3 ? x.count == 0 : stockState == 4 ? x.count > 0 : stockState == 5 ? x.count < 0 : true)
                .Select(x =>
                {
                    // Newest positive-Count line by date, ties broken by the higher item id; a
                    // product never bought gets an empty last buy price. The last sell price costs
                    // one repository call per listed product.
                    var lastBuy = lines[x.product.Id].Where(i => i.Count > 0).OrderByDescending(i => i.Date).ThenByDescending(i => i.Id).FirstOrDefault();
                    return new MojudiKalaModel
                    {
                        code = x.product.Code,
                        name = x.product.Name,
                        storename = storeName,
                        count = Number(x.count),
                        lastbuyprice = lastBuy == null ? "" : Number(lastBuy.UnitPrice),
                        lastsellprice = _productPriceRepository.LastSellPirce(x.product.Id)
                    };
                }).ToList();
            return new PagedList<MojudiKalaModel>(list, pageIndex, pageSize);
        }

        public List<SuratHesabShakhsModel> GetSuratHesabShakhs(int personId, DateTime fromDate, DateTime toDate, bool showDetails, bool showSummery, int branchId)
        {
            using var context = new VelviMexContext(_configuration);
            // Opening balance is the person's ledger sum strictly before fromDate, whose time of
            // day is used as given; branchId 0 means all branches.
            var opening = Items(context, DateTime.MinValue, fromDate)
                .Where(x => x.Item.AccId == PersonsLedger && x.Item.PersonId == personId && (branchId == 0 || x.Transaction.BranchId == branchId))
                .Select(x => x.Item.Amount).AsEnumerable().Sum();
            // Ordered by date, then item id, so the running balance follows posting order.
            var rows = Items(context, fromDate, EndOf(toDate))
                .Where(x => x.Item.AccId == PersonsLedger && x.Item.PersonId == personId && (branchId == 0 || x.Transaction.BranchId == branchId))
                .OrderBy(x => x.Transaction.Date).ThenBy(x => x.Item.Id)
                .ToList();
            var transactionIds = rows.Select(x => x.Transaction.Id).ToList();
            // Goods lines of the statement's transactions, grouped by transaction, give item
            // counts and total quantities for summary and detail rows.
            var goods = (from item in context.Set<TransactionItem>()
                         join saleProp in context.Set<SaleProp>() on item.detailsId equals saleProp.Id
                         where item.Type == GoodsLine && transactionIds.Contains(item.transId)
                         select new { item.transId, item.Id, saleProp.Count })
                .AsEnumerable().ToLookup(x => x.transId);

            var balance = opening;
            // The first row, id -2, shows the negated opening balance; Row blanks its transaction
            // id and number.
            var list = new List<SuratHesabShakhsModel>
            {
                Row(-2, -opening, opening, new Transaction { Date = fromDate, ExternalDocNo = "" })
            };
            foreach (var (item, transaction) in rows.Select(x => (x.Item, x.Transaction)))
            {
                // Running balance in ledger sign, e.g. opening 100 then items -30 and +50 give
                // balances 70 and 120, shown with amounts 30 and -50.
                balance += item.Amount;
                // An invoice is a Sale-type transaction whose subtype lies between the Purchase
                // and SaleReturn values of TransactionSubTypes, both included.
                var isInvoice = transaction.TransactionType == (int)TransactionTypes.Sale && transaction.TransactionSubType >= (int)TransactionSubTypes.Purchase && transaction.TransactionSubType <= (int)TransactionSubTypes.SaleReturn;
                var summary = Row(0, -item.Amount, balance, transaction);
                // The summary row reuses unitprice for the number of goods lines and count for
                // their summed quantity.
                summary.unitprice = goods[transaction.Id].Count().ToString();
                summary.count = Number(goods[transaction.Id].Sum(x => x.Count));

                // Summary without details: the invoice's summary row replaces its ledger row.
                if (isInvoice && showSummery && !showDetails)
                {
                    list.Add(summary);
                    continue;
                }
                // Otherwise the ledger row comes first, and a non-invoice transaction gets only
                // this row; with details, each goods line follows with amount 0 and the same
                // balance, then the summary if asked for.
                list.Add(Row(item.Id, -item.Amount, balance, transaction));
                if (isInvoice && showDetails)
                {
                    list.AddRange(goods[transaction.Id].Select(x => Row(x.Id, 0, balance, transaction)));
                    if (showSummery)
                        list.Add(summary);
                }
            }
            return list;
        }

        /// <summary>
        /// Fills credit and debit with the same signed amount, writes the date in the sortable "s"
        /// form, and sets sumSign to one marker for a positive balance, another for a negative one,
        /// and empty at zero; id -2 marks the opening row.
        /// </summary>
        private static SuratHesabShakhsModel Row(int id, decimal amount, decimal balance, Transaction transaction)
        {
            return new SuratHesabShakhsModel
            {
                id = id,
                date = transaction.Date.ToString("s", CultureInfo.InvariantCulture),
                transactionsubtype = transaction.TransactionSubType.ToString(),
                comment = transaction.Comment,
                transid = id == -2 ? "" : transaction.Id.ToString(),
                number = id == -2 ? "" : transaction.Number.ToString(),
                externaldocno = transaction.ExternalDocNo,
                credit = Number(amount),
                debit = Number(amount),
                sumSign = balance > 0 ? "بد" : balance < 0 ? "بس" : ""
            };
        }

        public IPagedList<SuratHesabBankModel> GetSuratHesabBank(int pageIndex, int pageSize, int bankId, int transactionItemType, DateTime fromDate, DateTime toDate)
        {
            using var context = new VelviMexContext(_configuration);
            // A missing bank gives a blank Account, so AccountName comes out null and the query
            // still runs.
            var bank = context.Set<Account>().Where(x => x.id == bankId).FirstOrDefault() ?? new Account();
            // The opening balance before fromDate counts items of every type, even when
            // transactionItemType filters the rows below, so the running sum starts from the full
            // balance.
            var balance = Items(context, DateTime.MinValue, fromDate)
                .Where(x => x.Item.AccId == bankId)
                .Select(x => x.Item.Amount).AsEnumerable().Sum();
            // transactionItemType 0 means all types; rows are sorted by date, then item id, for
            // the running sum.
            var rows = Items(context, fromDate, EndOf(toDate))
                .Where(x => x.Item.AccId == bankId && (transactionItemType == 0 || x.Item.Type == transactionItemType))
                .OrderBy(x => x.Transaction.Date).ThenBy(x => x.Item.Id)
                .ToList();
            // Persons and users are each fetched in one query for the ids on the rows.
            var personIds = rows.Select(x => x.Transaction.PersonId).ToList();
            var persons = context.Set<Person>().Where(x => personIds.Contains(x.id)).ToDictionary(x => x.id);
            var userIds = rows.Select(x => x.Transaction.UserId).ToList();
            var users = context.Set<User>().Where(x => userIds.Contains(x.PersonId)).ToDictionary(x => x.PersonId);

            var list = new List<SuratHesabBankModel>();
            foreach (var (item, transaction) in rows.Select(x => (x.Item, x.Transaction)))
            {
                balance += item.Amount;
                var person = persons.GetValueOrDefault(transaction.PersonId);
                // A negative amount goes to credit and a positive one to debit, and both sum and
                // sumBasedOnDue show the running balance after this item, e.g. opening 500 and
                // item -200 give credit "-200" and sum "300"; PersonName is empty when the person
                // is missing.
                list.Add(new SuratHesabBankModel
                {
                    ID = item.Id.ToString(),
                    Number = transaction.Number.ToString(),
                    AccountName = bank.Name,
                    Date = DateTimeHelper.ConvertMiladiToShamsi(transaction.Date),
                    credit = item.Amount < 0 ? Number(item.Amount) : "",
                    debit = item.Amount > 0 ? Number(item.Amount) : "",
                    sum = Number(balance),
                    sumBasedOnDue = Number(balance),
                    Type = clEnumNames.Name((TransactionItemTypes)item.Type),
                    TransactionSubType = clEnumNames.Name((TransactionSubTypes)transaction.TransactionSubType),
                    PersonName = person == null ? "" : (person.firstName + " " + person.lastName).Trim(),
                    externaldocno = transaction.ExternalDocNo,
                    Comment = transaction.Comment,
                    Username = users.GetValueOrDefault(transaction.UserId)?.Username,
                    itemComment = item.Comment
                });
            }
            return new PagedList<SuratHesabBankModel>(list, pageIndex, pageSize);
        }
    }
}
