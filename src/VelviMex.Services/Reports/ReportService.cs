/*
 * Turns raw report rows from the report repository into rows ready for display for bank, cash,
 * person and stock reports. It adds running totals and splits signed amounts into separate
 * columns. The paged reports are passed straight through from the repository. For a person's
 * statement, each transaction-item row is looked up again through the generic repositories, and
 * GetActionString and GetDetailString build its description from the item's type, its sign and its
 * linked detail record (note, check, deposit, card or sale line). Row values arrive and leave as
 * strings, so amounts are parsed with Convert, summed as decimal and written back as text.
 */
using VelviMex.Core.Domian;
using VelviMex.Core.Enums;
using VelviMex.Core.Helpers;
using VelviMex.Core.Models;
using VelviMex.Core.Models.Reports;
using VelviMex.Data.Repositories;
using VelviMex.Services.Persons;
using VelviMex.Services.Products;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VelviMex.Services.Reports
{
    /// <summary>
    /// The injected dependencies are its only state. They are readonly and set once in the
    /// constructor, so nothing carries over between calls.
    /// </summary>
    public class ReportService : IReportService
    {
        private readonly IReportRepository _reportRepository;
        private readonly IRepository<Transaction> _transactionRepository;
        private readonly IRepository<TransactionItem> _transactionItemRepository;
        private readonly IRepository<Person> _personRepository;
        private readonly IRepository<Account> _accountRepository;
        private readonly IPersonService _personService;
        private readonly IRepository<DebitCardDetails> _debitCardDetailsRepository;
        private readonly IRepository<PayDepositDetails> _payDepositDetailsRepository;
        private readonly IRepository<CheckPay> _checkPayRepository;
        private readonly IRepository<CheckRec> _checkRecRepository;
        private readonly IRepository<Note> _noteRepository;

        private readonly IProductService _productService;
        private readonly IRepository<SaleProp> _salePropRepository;
        private readonly IRepository<OnAccountDetail> _onAccountDetailRepository;

        /// <summary>
        /// Stores each dependency without null checks. A null argument only shows up later, as an
        /// exception in the method that uses it. Inside GetDetailString that exception is swallowed
        /// and yields empty text.
        /// </summary>
        public ReportService(IReportRepository reportRepository, IRepository<Transaction> transactionRepository, IRepository<TransactionItem> transactionItemRepository, IRepository<Person> personRepository, IRepository<Account> accountRepository, IPersonService personService, IRepository<DebitCardDetails> debitCardDetailsRepository, IRepository<PayDepositDetails> payDepositDetailsRepository, IRepository<CheckPay> checkPayRepository, IRepository<CheckRec> checkRecRepository, IRepository<Note> noteRepository, IProductService productService, IRepository<SaleProp> salePropRepository, IRepository<OnAccountDetail> onAccountDetailRepository)
        {
            _reportRepository = reportRepository;
            _transactionRepository = transactionRepository;
            _transactionItemRepository = transactionItemRepository;
            _personRepository = personRepository;
            _accountRepository = accountRepository;
            _personService = personService;
            _debitCardDetailsRepository = debitCardDetailsRepository;
            _payDepositDetailsRepository = payDepositDetailsRepository;
            _checkPayRepository = checkPayRepository;
            _checkRecRepository = checkRecRepository;
            _noteRepository = noteRepository;
            _productService = productService;
            _salePropRepository = salePropRepository;
            _onAccountDetailRepository = onAccountDetailRepository;
        }

        /// <summary>
        /// Walks the rows in repository order and keeps a running signed total. Example: balances
        /// "100" then "-30" give sums "100" and "70". The first row ends with debt "100" and an
        /// empty balance; the second keeps balance "-30" and an empty debt.
        /// </summary>
        public List<HesabBankModel> GetHesabBank(DateTime date)
        {
            var list = _reportRepository.GetHesabBank(date);
            if (list != null && list.Any())
            {
                decimal sum = 0;
                foreach (var item in list)
                {
                    decimal tempBalance = 0;
                    // A balance that fails to parse counts as 0. That row is still summed, and it
                    // is shown as debt "0" because zero takes the non-negative branch.
                    try
                    {
                        tempBalance = Convert.ToDecimal(item.balance);
                    }
                    catch
                    {
                        tempBalance = 0;
                    }
                    // The total uses the parsed value before the column split below, so the sum
                    // column is a cumulative signed balance and not a sum of either column alone.
                    sum += tempBalance;
                    item.sum = sum.ToString();
                    // Negative values stay in the balance column; zero and positive values move to
                    // the debt column. The other column is emptied, so each row shows exactly one
                    // of the two.
                    if (tempBalance < 0)
                    {
                        item.balance = tempBalance.ToString();
                        item.debt = "";
                    }
                    else
                    {
                        item.debt = tempBalance.ToString();
                        item.balance = "";
                    }
                }
            }
            // A null or empty list is returned as it came, with no totals added.
            return list;
        }

        /// <summary>
        /// Works like GetHesabBank, but every shown figure is rounded to a whole number. Math.Round
        /// defaults to banker's rounding, so 2.5 shows as "2".
        /// </summary>
        public List<HesabNaghdiModel> GetHesabNaghdi(DateTime date, int debitOrCredit)
        {
            var list = _reportRepository.GetHesabNaghdi(date, debitOrCredit);
            if (list != null && list.Any())
            {
                // The running sum is kept unrounded and only rounded for display. Example: rows
                // 0.4 and 0.4 show sums "0" and then "1", not "0" and "0".
                decimal sum = 0;
                foreach (var item in list)
                {
                    decimal tempBalance = 0;
                    try
                    {
                        tempBalance = Convert.ToDecimal(item.balance);
                    }
                    catch { tempBalance = 0; }
                    sum += tempBalance;
                    item.Sum = Math.Round(sum).ToString();
                    if (tempBalance < 0)
                    {
                        item.balance = Math.Round(tempBalance).ToString();
                        item.debt = "";
                    }
                    else
                    {
                        item.debt = Math.Round(tempBalance).ToString();
                        item.balance = "";
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Paging, filtering and row content come entirely from the repository; nothing is changed
        /// here.
        /// </summary>
        public IPagedList<HesabShakhsModel> GetHesabShakhs(int PageIndex, int PageSize, int DepartmentId, DateTime date, int debitOrCredit)
        {
            return _reportRepository.GetHesabShakhs(PageIndex, PageSize, DepartmentId, date, debitOrCredit);
        }

        /// <summary>
        /// Passes stock-report paging and filters straight to the repository and returns its page
        /// unchanged.
        /// </summary>
        public IPagedList<MojudiKalaModel> GetMojudiKala(int PageIndex, int PageSize, int GroupId, int StoreId, DateTime date, int stockState)
        {
            return _reportRepository.GetMojudiKala(PageIndex, PageSize, GroupId, StoreId, date, stockState);
        }

        #region Surat Hesab Shakhs
        /// <summary>
        /// Maps an item to a fixed action label by its type and, for many types, by the sign of its
        /// Amount. Where the test is "&lt; 0", a zero amount takes the label of the positive side;
        /// where it is "&gt; 0", zero takes the label of the negative side. Any type not listed
        /// yields an empty string.
        /// </summary>
        public string GetActionString(TransactionItem transactionItem)
        {
            // The transaction is only used by the OnAccount and Sale cases. If it is
            // null, those two cases throw, because this method has no catch.
            var trans = _transactionRepository.GetById(transactionItem.transId);
            switch ((TransactionItemTypes)transactionItem.Type)
            {
                case TransactionItemTypes.Other:
                    return transactionItem.Amount < 0 ? "بستانکار" : "بدهکار";
                case TransactionItemTypes.Cash:
                    return transactionItem.Amount < 0 ? "پرداخت نقدی" : "دریافت نقدی";
                case TransactionItemTypes.OnAccount:
                    {
                        // If the item belongs to the transaction's own person, one of the credit
                        // labels is chosen; if it belongs to anyone else, one of the transfer
                        // labels is chosen.
                        if (trans.PersonId == transactionItem.PersonId)
                            return transactionItem.Amount > 0 ? "دریافت اعتباری" : "پرداخت اعتباری";
                        else
                            return transactionItem.Amount > 0 ? "انتقال به حساب" : "انتقال از حساب";
                    }
                case TransactionItemTypes.CheckPay:
                    return "پرداخت چک";
                case TransactionItemTypes.CheckPayReceiveBack:
                    return "مرجوع چک پرداختی";
                case TransactionItemTypes.CheckRec:
                    return "دریافت چک";
                case TransactionItemTypes.CheckRecPay:
                    return "خرج چک";
                case TransactionItemTypes.CheckRecRecBack:
                    return "مرجوع چک خرجی";
                case TransactionItemTypes.CheckPayCash:
                    return "پاس شدن چک پرداختی";
                case TransactionItemTypes.CheckRecCash:
                    return "پاس شدن چک دریافتی";
                case TransactionItemTypes.Discount:
                    return transactionItem.Amount < 0 ? "پرداخت به صورت تخفیف" : "دریافت به صورت تخفیف";
                case TransactionItemTypes.IncomeExpense:
                    return transactionItem.Amount > 0 ? "هزینه" : "درآمد";
                case TransactionItemTypes.PrePayment:
                    return transactionItem.Amount > 0 ? "پیش دریافت" : "پیش پرداخت";
                case TransactionItemTypes.Deposit:
                    return "واریز به حساب";
                case TransactionItemTypes.PayDeposit:
                    return "حواله / واریز به حساب دیگران";
                case TransactionItemTypes.DebitCard:
                    return transactionItem.Amount < 0 ? "پرداخت کارت بانک" : "دریافت کارت بانک";
                case TransactionItemTypes.PayBalance:
                    return transactionItem.Amount < 0 ? "دریافت طلب" : "پرداخت بدهی";
                case TransactionItemTypes.Sale:
                    {
                        // The Sale label comes from the parent transaction's subtype, not from the
                        // item. A subtype outside the four handled here yields an empty string.
                        switch ((SalesType)trans.TransactionSubType)
                        {
                            //#حواله خرید
                            case SalesType.Buy:
                                return "خرید";
                            //#حواله فروش
                            case SalesType.Sell:
                                return "فروش";
                            //#مرجوع از خرید
                            case SalesType.ReturnBuy:
                                return "مرجوع از خرید";
                            //#مرجوع از فروش
                            case SalesType.ReturnSell:
                                return "مرجوع از فروش";
                            default:
                                return "";
                        }
                    }
                case TransactionItemTypes.SimpleSalary:
                    return transactionItem.Amount > 0 ? "پرداخت حقوق" : "مرجوع حقوق پرداختی";
                case TransactionItemTypes.Capital:
                    return transactionItem.Amount > 0 ? "کاهش سرمایه" : "افزایش سرمایه";
                case TransactionItemTypes.Drawing:
                    return transactionItem.Amount > 0 ? "برداشت" : "مرجوع برداشت";
                case TransactionItemTypes.Bank:
                    return transactionItem.Amount < 0 ? "برداشت از بانک" : "واریز به بانک";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Builds the detail text for one item from its type and its linked record. Any failure
        /// inside is caught by the outer catch and returned as "": a missing record, a null
        /// reference, or an unknown type reaching the default throw. So callers never see an
        /// exception from here, but they also can't tell a failure from an empty detail.
        /// </summary>
        public string GetDetailString(TransactionItem transactionItem)
        {
            try
            {
                // If trans is null, reading trans.PersonId below throws inside the inner try and
                // is swallowed, which leaves person null. Branches that later read trans, such as
                // OnAccount, then fall to the outer catch.
                var trans = _transactionRepository.GetById(transactionItem.transId);
                Person person = null;
                Product product = null;
                try
                {
                    person = _personRepository.GetById(trans.PersonId);
                }
                catch
                {
                }
                try
                {
                    // The product is looked up by the item's PersonId. It is only read in the
                    // Sale branch, so a failed lookup leaves it null and only empties that
                    // branch's text.
                    product = _productService.Get(transactionItem.PersonId);
                }
                catch
                {
                }
                // The account lookup has no inner try. If it fails, the whole detail becomes
                // empty, even for types that never use the account.
                var account = _accountRepository.GetById(transactionItem.AccId);
                // For these account ids, an Other line also shows the company of the
                // transaction's person. If no person was found, the null dereference is caught by
                // the outer catch and the detail becomes empty.
                bool showsCompany = transactionItem.AccId == 13 || transactionItem.AccId == 5 || transactionItem.AccId == 10 || transactionItem.AccId == 11 || transactionItem.AccId == 12;
                switch ((TransactionItemTypes)transactionItem.Type)
                {
                    case TransactionItemTypes.Other:
                        if (showsCompany)
                            return $"{account.Name} - {person.company}";
                        return account.Name;
                    case TransactionItemTypes.Cash:
                        // When no note is found this returns null, not an empty string.
                        var note = _noteRepository.GetById(transactionItem.detailsId);
                        return note?.SerialNo;
                    case TransactionItemTypes.OnAccount:
                        {
                            var onAccountDetailItem = _onAccountDetailRepository.GetById(transactionItem.detailsId);
                            // The name part is empty when the item's person is the transaction's
                            // own person; otherwise it is the full name of the transaction's
                            // person. The trailing format slot always adds a space, so any delay
                            // text follows that space.
                            var result = $"{(trans.PersonId == transactionItem.PersonId ? string.Empty : _personService.GetFullName(person))} {string.Empty}";
                            // Delay interest is added only when DelayPercent is nonzero, the due
                            // date differs from the fixed sentinel date, and the due date is
                            // strictly before today. On the due date itself no interest appears.
                            if (onAccountDetailItem.DelayPercent != 0 && onAccountDetailItem.DueDate != new DateTime(1900, 1, 1, 0, 0, 0))
                            {
                                if (onAccountDetailItem.DueDate.Date < DateTime.Now.Date)
                                {
                                    var overdue = DateTime.Now.Date - onAccountDetailItem.DueDate.Date;
                                    // DelayPercent times the overdue days is divided by 3000
                                    // first, then multiplied by the amount; the result is made
                                    // absolute and rounded. Example: DelayPercent 30, 100 days
                                    // overdue and Amount -500 give 3000/3000 = 1, so the cost is
                                    // 500. A zero result appends nothing.
                                    var delayCost = Math.Round(Math.Abs((onAccountDetailItem.DelayPercent * overdue.Days) / 3000 * transactionItem.Amount));
                                    if (delayCost != 0)
                                    {
                                        result += "-" + $"سود تاخیر : {delayCost}";
                                    }
                                }
                            }
                            return result;
                        }
                    case TransactionItemTypes.CheckPay:
                        var checkPayItem = _checkPayRepository.GetById(transactionItem.detailsId);
                        StringBuilder details = new StringBuilder();
                        details.AppendFormat("شماره {0} ", checkPayItem.CheckNo);
                        // For paid checks, amount and due date appear only when paid or cashed. Any
                        // other status prints the check number alone. The amount is negated
                        // because payment lines are stored negative.
                        if (checkPayItem.Status == (int)CheckPayStatus.Paid || checkPayItem.Status == (int)CheckPayStatus.Cashed)
                        {
                            // Here the negated amount is printed as a raw number. The CheckPayCash
                            // branch formats the same value with ToRialMoneyString instead.
                            details.AppendFormat("به مبلغ: {0} ", -transactionItem.Amount);
                        }
                        if (checkPayItem.Status == (int)CheckPayStatus.Paid || checkPayItem.Status == (int)CheckPayStatus.Cashed)
                            details.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkPayItem.DueDate));
                        return details.ToString();
                    case TransactionItemTypes.CheckPayReceiveBack:
                        // Builds the same text as the CheckPay branch, from the same check record
                        // and the same status rules.
                        var checkPayItem2 = _checkPayRepository.GetById(transactionItem.detailsId);
                        StringBuilder details2 = new StringBuilder();
                        details2.AppendFormat("شماره {0} ", checkPayItem2.CheckNo);
                        if (checkPayItem2.Status == (int)CheckPayStatus.Paid || checkPayItem2.Status == (int)CheckPayStatus.Cashed)
                        {
                            details2.AppendFormat("به مبلغ: {0} ", -transactionItem.Amount);
                        }
                        if (checkPayItem2.Status == (int)CheckPayStatus.Paid || checkPayItem2.Status == (int)CheckPayStatus.Cashed)
                            details2.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkPayItem2.DueDate));
                        return details2.ToString();
                    case TransactionItemTypes.CheckRec:
                        // The received-check branches always show number, amount and due date,
                        // whatever the check's status. The amount is not negated and is formatted
                        // with ToRialMoneyString. All four received-check cases produce the same
                        // shape of text.
                        var checkRecItem = _checkRecRepository.GetById(transactionItem.detailsId);
                        StringBuilder checkRecItemSB = new StringBuilder();
                        checkRecItemSB.AppendFormat("شماره {0} ", checkRecItem.CheckNo);
                        checkRecItemSB.AppendFormat("به مبلغ: {0} ", Converter.ToRialMoneyString(transactionItem.Amount));
                        checkRecItemSB.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkRecItem.DueDate));
                        return checkRecItemSB.ToString();
                    case TransactionItemTypes.CheckRecPay:
                        var checkRecItem2 = _checkRecRepository.GetById(transactionItem.detailsId);
                        StringBuilder checkRecItemSB2 = new StringBuilder();
                        checkRecItemSB2.AppendFormat("شماره {0} ", checkRecItem2.CheckNo);
                        checkRecItemSB2.AppendFormat("به مبلغ: {0} ", Converter.ToRialMoneyString(transactionItem.Amount));
                        checkRecItemSB2.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkRecItem2.DueDate));
                        return checkRecItemSB2.ToString();
                    case TransactionItemTypes.CheckRecRecBack:
                        var checkRecItem3 = _checkRecRepository.GetById(transactionItem.detailsId);
                        StringBuilder checkRecItemSB3 = new StringBuilder();
                        checkRecItemSB3.AppendFormat("شماره {0} ", checkRecItem3.CheckNo);
                        checkRecItemSB3.AppendFormat("به مبلغ: {0} ", Converter.ToRialMoneyString(transactionItem.Amount));
                        checkRecItemSB3.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkRecItem3.DueDate));
                        return checkRecItemSB3.ToString();
                    // Like CheckPay, amount and due date appear only for paid or cashed checks,
                    // but here the negated amount is money-formatted.
                    case TransactionItemTypes.CheckPayCash:
                        var checkPayItem3 = _checkPayRepository.GetById(transactionItem.detailsId);
                        StringBuilder checkPayItem3SB = new StringBuilder();
                        checkPayItem3SB.AppendFormat("شماره {0} ", checkPayItem3.CheckNo);
                        if (checkPayItem3.Status == (int)CheckPayStatus.Paid || checkPayItem3.Status == (int)CheckPayStatus.Cashed)
                        {
                            checkPayItem3SB.AppendFormat("به مبلغ: {0} ", Converter.ToRialMoneyString(-transactionItem.Amount));
                        }
                        if (checkPayItem3.Status == (int)CheckPayStatus.Paid || checkPayItem3.Status == (int)CheckPayStatus.Cashed)
                            checkPayItem3SB.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkPayItem3.DueDate));
                        return checkPayItem3SB.ToString();
                    case TransactionItemTypes.CheckRecCash:
                        var checkRecItem4 = _checkRecRepository.GetById(transactionItem.detailsId);
                        StringBuilder checkRecItem4SB = new StringBuilder();
                        checkRecItem4SB.AppendFormat("شماره {0} ", checkRecItem4.CheckNo);
                        checkRecItem4SB.AppendFormat("به مبلغ: {0} ", Converter.ToRialMoneyString(transactionItem.Amount));
                        checkRecItem4SB.AppendFormat("سررسید: {0} ", DateTimeHelper.ConvertMiladiToShamsi(checkRecItem4.DueDate));
                        return checkRecItem4SB.ToString();
                    case TransactionItemTypes.Discount:
                        // Discount items carry no detail text of their own.
                        return string.Empty;
                    case TransactionItemTypes.IncomeExpense:
                        return account.Name;
                    case TransactionItemTypes.PrePayment:
                        // PrePayment and PayBalance show the full name of the transaction's
                        // person, which may be null if its lookup failed above.
                        return _personService.GetFullName(person);
                    case TransactionItemTypes.Deposit:
                        // Deposit text is built from the account name and the item's external
                        // document number, with no detail record read.
                        return $"واریز به حساب {account.Name} فیش {transactionItem.externaldocNo}";
                    case TransactionItemTypes.PayDeposit:
                        var payDepositItem = _payDepositDetailsRepository.GetById(transactionItem.detailsId);
                        StringBuilder payDepositItemSB = new StringBuilder();
                        payDepositItemSB.AppendFormat("شماره {0} ", payDepositItem.BankDocNo);
                        payDepositItemSB.AppendFormat("بانک {0} ", payDepositItem.BankName);
                        return payDepositItemSB.ToString();
                    case TransactionItemTypes.DebitCard:
                        var debitCt = _debitCardDetailsRepository.GetById(transactionItem.detailsId);
                        // The card-number and receipt parts are appended only when their values
                        // differ from "".
                        return $"کارت بانک {account.Name}" + (debitCt.CardNo != "" ? " شماره: " + debitCt.CardNo : string.Empty) + (transactionItem.externaldocNo != "" ? " رسید: " + transactionItem.externaldocNo : string.Empty) + "";
                    case TransactionItemTypes.PayBalance:
                        return _personService.GetFullName(person);
                    case TransactionItemTypes.Sale:
                        var saleProp = _salePropRepository.GetById(transactionItem.detailsId);
                        decimal discountPercent;
                        // In percent mode the percent is Discount divided by the line total
                        // (UnitPrice times Count), times 100, rounded to 4 places and made
                        // absolute. Example: UnitPrice 200, Count 5 and Discount 100 give
                        // 100*100/1000 = 10. A zero price or count gives 0 and avoids dividing by
                        // zero.
                        if (saleProp.ShowDiscountInPercent)
                        {
                            if (saleProp.UnitPrice == 0 || saleProp.Count == 0)
                                discountPercent = 0;
                            else
                                discountPercent = Math.Abs(Math.Round(100m * saleProp.Discount / (saleProp.UnitPrice * saleProp.Count), 4));
                        }
                        else
                            discountPercent = saleProp.Discount;
                        string strDiscount = "";
                        // Percent mode shows the percent followed by the discount amount in
                        // parentheses; otherwise only the discount amount is shown.
                        if (saleProp.ShowDiscountInPercent)
                            strDiscount = Converter.ToRialMoneyString(discountPercent) + "% (" + Converter.ToRialMoneyString(saleProp.Discount) + ")";
                        else
                            strDiscount = Converter.ToRialMoneyString(discountPercent);
                        // Count is shown as its absolute value, and the format drops trailing
                        // zeros, so 2.50 prints as "2.5". A zero discount leaves both discount
                        // slots empty. If product is null, reading Unit throws and the outer catch
                        // returns "".
                        return string.Format("{0} {1} ق واحد: {2} {3} {4}", Math.Abs(saleProp.Count).ToString("0.#########################") + " " + product.Unit + " ", product.Name, Converter.ToRialMoneyString(saleProp.UnitPrice), saleProp.Discount == 0 ? "" : "ت: ", saleProp.Discount == 0 ? "" : strDiscount);
                    case TransactionItemTypes.SimpleSalary:
                        // The salary prefix depends on the sign: a negative amount uses the
                        // returned-salary wording.
                        return string.Format("{0} {1} مبلغ: {2} ", transactionItem.Amount < 0 ? "مرجوع حقوق پرداختی" : "حقوق", _personService.GetCompanyOrName(person), Converter.ToRialMoneyString(transactionItem.Amount));
                    case TransactionItemTypes.Capital:
                        // Capital and Drawing reuse GetActionString for their prefix, which looks
                        // the transaction up a second time.
                        return string.Format("{0} {1} مبلغ: {2} ", GetActionString(transactionItem), _personService.GetCompanyOrName(person), Converter.ToRialMoneyString(transactionItem.Amount));
                    case TransactionItemTypes.Drawing:
                        return string.Format("{0} {1} مبلغ: {2} ", GetActionString(transactionItem), _personService.GetCompanyOrName(person), Converter.ToRialMoneyString(transactionItem.Amount));
                    case TransactionItemTypes.Bank:
                        // Bank text is built from the account name plus a receipt part, which is
                        // appended only when externaldocNo differs from "".
                        return string.Format(" بانک {0}{1}", account.Name, (transactionItem.externaldocNo != "" ? " رسید: " + transactionItem.externaldocNo : string.Empty));
                    default:
                        // An unknown type throws here only so that the outer catch turns it into
                        // "".
                        throw new Exception("");
                }
            }
            catch
            {
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Builds a person's statement with a running balance. Rows are told apart by id: -2 is the
        /// carried-over balance, any other nonzero id is a transaction item, and 0 is a summary row
        /// described by its unit price, count and debit. Each row's description is set first, then
        /// its subtype, date, credit, debit and sum are rewritten as display text.
        /// </summary>
        public List<SuratHesabShakhsModel> GetSuratHesabShakhs(int PersonId, DateTime FromDate, DateTime ToDate, bool cShowDetails, bool cShowSummery, int BranchId = 0)
        {
            var list = _reportRepository.GetSuratHesabShakhs(PersonId, FromDate, ToDate, cShowDetails, cShowSummery, BranchId);
            if (list != null && list.Any())
            {
                decimal sum = 0;
                foreach (var item in list)
                {
                    // The carried-over row gets a fixed label and no lookup.
                    if (item.id == -2)
                    {
                        item.description = "مانده از قبل";
                    }
                    else if (item.id != 0)
                    {
                        var transactionItem = _transactionItemRepository.GetById(item.id);
                        // A missing item skips the rest of the loop body, so that row keeps its
                        // raw subtype, date and amounts and adds nothing to the sum.
                        if (transactionItem == null)
                            continue;
                        var trans = _transactionRepository.GetById(transactionItem.transId);
                        // A missing transaction leaves person null and falls through to the else
                        // branch.
                        var person = trans == null ? null : _personRepository.GetById(trans.PersonId);
                        var account = _accountRepository.GetById(transactionItem.AccId);
                        // OnAccount items get a transfer description from the sign of the debit:
                        // below zero reads as "transfer from", otherwise "transfer to". Any other
                        // type, or a missing transaction or person, gets the action and detail
                        // text instead.
                        if (transactionItem.Type == (int)TransactionItemTypes.OnAccount && trans != null && person != null)
                        {
                            // This reads item.debit while it still holds the raw value, before it
                            // is reformatted below; moving this after that step would parse
                            // formatted text. The parse has no try, so a non-numeric debit throws
                            // out of the method.
                            if (Convert.ToDecimal(item.debit) < 0)
                                item.description = "انتقال از حساب " + person.firstName + " " + person.lastName;
                            else
                                item.description = "انتقال به حساب " + person.firstName + " " + person.lastName;
                        }
                        else
                        {
                            item.description = GetActionString(transactionItem) + " " + GetDetailString(transactionItem);
                        }
                    }
                    else
                    {
                        // The summary row is also described from the raw unitprice, count and
                        // debit, which is why descriptions are built before the amount columns are
                        // rewritten.
                        item.description = string.Format("{0} سطر ({1} قلم) - {2} ریال", Converter.ToRialMoneyString(Convert.ToDecimal(item.unitprice)), Math.Abs(Convert.ToDecimal(item.count)).ToString("0.#########################"), Converter.ToRialMoneyString(Math.Abs(Convert.ToDecimal(item.debit))));
                    }



                    // The subtype is replaced by its enum name and the date is converted to
                    // Shamsi. Both parse the raw strings without a try, so bad values throw out of
                    // the method.
                    item.transactionsubtype = clEnumNames.Name((TransactionSubTypes)Convert.ToInt32(item.transactionsubtype));
                    item.date = DateTimeHelper.ConvertMiladiToShamsi(Convert.ToDateTime(item.date));
                    // The same variable is reused: first for the credit column, then for the debit
                    // column.
                    decimal tempDebit = 0;
                    try
                    {
                        tempDebit = Convert.ToDecimal(item.credit);
                    }
                    catch
                    {
                        tempDebit = 0;
                    }
                    // The credit column keeps only negative values, which lower the running sum;
                    // zero or positive credits are blanked. When details are shown, summary rows
                    // (id 0) are blanked and not summed.
                    if (tempDebit < 0)
                    {
                        if (cShowDetails == false || item.id != 0)
                        {
                            item.credit = Converter.ToRialMoneyString(tempDebit);
                            sum += tempDebit;
                        }
                        else
                            item.credit = "";
                    }
                    else
                        item.credit = "";
                    try
                    {
                        tempDebit = Convert.ToDecimal(item.debit);
                    }
                    catch { tempDebit = 0; }
                    // The debit column keeps zero and positive values and adds them to the sum;
                    // negative debits are blanked. The same summary-row rule applies. Example: a
                    // row with debit 100 and credit 0 gives sum 100; a next row with credit -40
                    // and debit 0 gives sum 60.
                    if (tempDebit >= 0)
                    {
                        if (cShowDetails == false || item.id != 0)
                        {
                            sum += tempDebit;
                            item.debit = Converter.ToRialMoneyString(tempDebit);
                        }
                        else
                            item.debit = "";
                    }
                    else
                        item.debit = "";
                    // Written after both columns, so each row shows the cumulative balance
                    // including itself.
                    item.sum = Converter.ToRialMoneyString(sum);

                }
            }
            return list;
        }

        /// <summary>
        /// Bank statement paging and filters go straight to the repository, and its page is
        /// returned unchanged.
        /// </summary>
        public IPagedList<SuratHesabBankModel> GetSuratHesabBank(int PageIndex, int PageSize, int bankId, int transactionItemType, DateTime FromDate, DateTime ToDate)
        {
            return _reportRepository.GetSuratHesabBank(PageIndex, PageSize, bankId, transactionItemType, FromDate, ToDate);
        }

    }
}
