/*
 * Splits transactions into subtypes numbered 0 through 27 without gaps, plus InitTransaction at
 * 1000, each with one label.
 */
namespace VelviMex.Core.Enums
{
    public enum TransactionSubTypes
    {
        [EnumName("سند حسابداری")]Other = 0,
        /// <summary>
        /// CashCash is 1 here but 3 in TransactionTypes, and BankBank is 26 here but 2 there, so
        /// casting between the two enums by number lands on a different member.
        /// </summary>
        [EnumName("انتقال بین صندوقها")]CashCash = 1,
        [EnumName("پرداخت حقوق")]Salary = 2,
        [EnumName("پرداخت وام / قرض")]LoanPay = 3,
        [EnumName("دریافت وام / قرض")]	LoanGet = 4,
        [EnumName("خرید")]	Purchase = 5,
        [EnumName("فروش")]Sale = 6,
        [EnumName("بازگشت از خرید")]PurchaseReturn = 7,
        [EnumName("بازگشت از فروش")]SaleReturn = 8,
        [EnumName("هزینه")]Expense = 9,
        [EnumName("درآمد")]	Income = 10,
        [EnumName("برداشت")]	Drawing = 11,
        [EnumName("سرمایه")]	Capital = 12,
        /// <summary>
        /// Several kinds come in pairs, one for each direction, such as PayBalanceGet 13 and
        /// PayBalancePay 14, or PrePaymentPay 17 and PrePaymentGet 18.
        /// </summary>
        [EnumName("دریافت")]	PayBalanceGet = 13,
        [EnumName("پرداخت")]	PayBalancePay = 14,
        [EnumName("پاس شدن چک پرداختی")]CashPayChecks = 15,
        [EnumName("پاس شدن چک دریافتی")]CashRecChecks = 16,
        [EnumName("پیش پرداخت")]PrePaymentPay = 17,
        [EnumName("پیش دریافت")]PrePaymentGet = 18,
        [EnumName("واریز به حساب")]Deposit = 19,
        [EnumName("حواله / واریز به حساب دیگران")]	PayDeposit = 20,
        [EnumName("مرجوع حقوق پرداختی")]ReturnSalary = 21,
        [EnumName("کاهش سرمایه")]DecreaseCapital = 22,
        [EnumName("مرجوع برداشت")]	ReturnDrawing = 23,
        [EnumName("انبار به انبار")]StoreTransfer = 24,
        [EnumName("تولید")]ProductionProduce = 25,
        [EnumName("انتقال بین بانکها")]BankBank = 26,
        [EnumName("واریز به صندوق")] DepositToCashRegister = 27,
        [EnumName("سند افتتاحیه")]InitTransaction = 1000,
    }
}
