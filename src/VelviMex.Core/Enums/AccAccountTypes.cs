/*
 * Lists account kinds, each with a display label given through EnumName.
 */
namespace VelviMex.Core.Enums
{
    public enum AccAccountTypes
    {
        [EnumName("سایر")] Other = 0,
        [EnumName("صندوق")]  Cash = 1,    //نقدی
        [EnumName("بانک")] Bank = 2,
        [EnumName("مواد مصرفی")] Supply = 3,
        [EnumName("داراییهای ثابت")] FixedAsset = 4,
        [EnumName("بدهکاران / بستانکاران")] PayRec = 5, // حسابهای ریز
        /// <summary>
        /// The numbering skips 6, so IncomeExpense is 7. All values are explicit, so adding a
        /// member leaves the others unchanged.
        /// </summary>
        [EnumName("درآمد / هزینه")] IncomeExpense = 7,
        [EnumName("اسناد دریافتنی")] NotesRec = 8,
        [EnumName("اسناد پرداختنی")] NotesPay = 9,
        [EnumName("سرمایه")] Capital = 10,
        [EnumName("برداشت")] Drawing = 11,
        [EnumName("حقوق")] Salary = 12,
        [EnumName("طلب غیر قابل وصول")] BadDebthReceivable = 13,
        [EnumName("تخفیف ها")] Discount = 14,
        /// <summary>
        /// Store is 15 here but 12 in AccountDataTypes, so casting between the two enums by number
        /// lands on a different member.
        /// </summary>
        [EnumName("موجودی کالا")] Store = 15,
        [EnumName("خدمات")] Services = 16, //هزینه خدمات
        [EnumName("سود فروش کالا")] SalesRevenue = 17,
    }
}
