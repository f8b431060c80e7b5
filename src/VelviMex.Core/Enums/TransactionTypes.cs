/*
 * Lists top-level transaction types; the numbering skips 1 and 8.
 */
namespace VelviMex.Core.Enums
{
    public enum TransactionTypes
    {
        [EnumName("سند حسابداری")]Other = 0,
        [EnumName("انتقال بین بانکها")] BankBank = 2,
        [EnumName("انتقال بین صندوقها")]CashCash = 3,
        /// <summary>
        /// Salary and SimpleSalary carry identical labels, so only the value tells them apart.
        /// </summary>
        [EnumName("حقوق و دستمزد","مرجوع حقوق پرداختی", "پرداخت حقوق")]Salary = 4,
        [EnumName("وام / قرض", "دریافت وام / قرض", "پرداخت وام / قرض")]Loan = 5,
        [EnumName("خرید و فروش","خرید","فروش")]Sale = 6,
        [EnumName("انبار به انبار")]TransferStore = 7,
        [EnumName("درآمد و هزینه","درآمد" , "هزینه")] IncomeExpense = 9,
        /// <summary>
        /// Drawing, Capital and the salary members give their second and third labels in the
        /// opposite order from the matching TransactionItemTypes members, while PrePayment keeps
        /// the same order.
        /// </summary>
        [EnumName("برداشت", "مرجوع برداشت", "برداشت")]Drawing = 10,
        [EnumName("سرمایه گذاری", "افزایش سرمایه", "کاهش سرمایه")]Capital = 11,
        [EnumName("پرداخت / دریافت", "دریافت", "پرداخت")]PayBalance = 12,
        [EnumName("پاس شدن چک پرداختی")]CashPayChecks = 13,
        [EnumName("پاس شدن چک دریافتی")]CashRecChecks = 14,
        [EnumName("پیش پرداخت / پیش دریافت", "پیش دریافت", "پیش پرداخت")]PrePayment = 15,
        [EnumName("واریز به حساب")]Deposit = 16,
        [EnumName("حواله / واریز به حساب دیگران")]PayDeposit = 17,
        [EnumName("حقوق و دستمزد", "مرجوع حقوق پرداختی", "پرداخت حقوق")]SimpleSalary = 18,
        [EnumName("واریز به صندوق")]DepositToCashRegister = 19,
    }
}
