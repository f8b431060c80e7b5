/*
 * Numbers account data kinds 0 through 19 with no gaps and, unlike AccAccountTypes, with no
 * display labels. Members with the same name carry different numbers in the two enums.
 */
namespace VelviMex.Core.Enums
{
    public enum AccountDataTypes
    {
        Group = 0,
        Cash = 1,
        Bank = 2,
        Person = 3,
        Supply = 4,
        FixedAsset = 5,
        Expense = 6,
        EarnedFee = 7,
        NotesRec = 8,
        NotesPay = 9,
        Discount = 10,
        Other = 11,
        Store = 12,
        Salary = 13,
        Drawing = 14,
        Capital = 15,
        Services = 16,
        SalesRevenue = 17,
        SalesTaxPurchase = 18,
        SalesTaxSales = 19,
    }
}
