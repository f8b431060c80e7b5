/*
 * Names sale document kinds. Each value equals the TransactionSubTypes member for the same kind,
 * for example Sell 6 and Sale 6, or InitialDoc and InitTransaction at 1000.
 */
namespace VelviMex.Core.Enums
{
    public enum SalesType
    {
        [EnumName("خرید")]Buy = 5,
        [EnumName("فروش")]Sell = 6,
        [EnumName("بازگشت از خرید")]ReturnBuy = 7,
        [EnumName("بازگشت از فروش")]ReturnSell = 8,
        [EnumName("انبار به انبار")]StoreTransfer = 24,
        [EnumName("تولید")]ProductionProduce = 25,
        [EnumName("سند افتتاحیه")] InitialDoc = 1000,
    }
}
