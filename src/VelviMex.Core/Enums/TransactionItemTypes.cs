/*
 * Classifies the items within a transaction, grouped by tens, and gives each either one label or
 * three through EnumName.
 */
namespace VelviMex.Core.Enums
{
    public enum TransactionItemTypes
    {
        [EnumName("سایر")]	Other = 10,
        [EnumName("نقدی", "دریافت نقدی", "پرداخت نقدی")]    Cash = 20,
        [EnumName("اعتباری", "دریافت ", "پرداخت ")]	OnAccount = 30,
        /// <summary>
        /// Related check actions share one decade. Payment checks use 40 to 43 and received checks
        /// use 50 to 55, with 53 unused. Because the values are explicit, declaration order does
        /// not matter, so CheckPayReturn can follow CheckRecRecBack.
        /// </summary>
        [EnumName("پرداخت چک")]	 CheckPay = 40,
        [EnumName("دریافت چک")]	 CheckRec = 50,
        [EnumName("مرجوع چک دریافتی")]	CheckRecReturn = 51,
        [EnumName("خرج چک")]	CheckRecPay = 52,
        [EnumName("پاس کردن چک دریافتی ")]	 CheckRecCash = 54,
        [EnumName("مرجوع چک خرجی")]	 CheckRecRecBack = 55,
        [EnumName("برگشت خوردن چک پرداختی")]	 CheckPayReturn = 41,
        [EnumName("پاس شدن چک پرداختی")]	 CheckPayCash = 42,
        [EnumName("مرجوع چک پرداختی")]   CheckPayReceiveBack = 43,
        [EnumName("تخفیف", "دریافت به صورت تخفیف", "پرداخت به صورت تخفیف")]	Discount = 60,
        /// <summary>
        /// IncomeExpense lists its expense label before its income label, the reverse of
        /// TransactionTypes.IncomeExpense.
        /// </summary>
        [EnumName("درآمد/هزینه", "هزینه", "درآمد")]   IncomeExpense = 70,
        [EnumName("پیش پرداخت / پیش دریافت", "پیش دریافت", "پیش پرداخت")] 	PrePayment = 80,
        [EnumName("واریز به حساب")]	Deposit = 90,
        [EnumName("حواله / واریز به حساب دیگران")]	PayDeposit = 100,
        [EnumName("کارت بانک", "دریافت کارت بانک", "پرداخت کارت بانک")]   DebitCard = 110,
        [EnumName("پرداخت/دریافت", "پرداخت بدهی", "دریافت طلب")] PayBalance = 120,
        [EnumName("خرید/فروش", "خرید", "فروش")]Sale = 130,//بخش خرید و فروش کالا
        [EnumName("حقوق و دستمزد", "پرداخت حقوق", "مرجوع حقوق پرداختی")]	SimpleSalary = 140,//بخش حقوق و دستمزد
        [EnumName("سرمایه گذاری", "کاهش سرمایه", "افزایش سرمایه")]  Capital = 150,//بخش سرمایه گذاری
        [EnumName("برداشت", "برداشت", "مرجوع برداشت")] Drawing = 160,//بخش برداشت
        /// <summary>
        /// Bank is 180; no member uses 170.
        /// </summary>
        [EnumName("بانک", "واریز به بانک", "برداشت از بانک")] Bank = 180,//بخش بانک
        [EnumName("انبار به انبار")]	StoreTransfer = 190,
    }
}
