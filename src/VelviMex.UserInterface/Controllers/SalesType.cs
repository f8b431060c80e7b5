using VelviMex.Core.Enums;

namespace VelviMex.UserInterface.Controllers;

/// <summary>
/// Member values are explicit and not contiguous, so a stored or transmitted number maps back only
/// while each value stays unchanged.
/// </summary>
public enum SalesType
{
    [Core.Enums.EnumName("خرید")]
    Buy = 5,
    [Core.Enums.EnumName("فروش")]
    Sell = 6,
    [Core.Enums.EnumName("بازگشت از خرید")]
    ReturnBuy = 7,
    [Core.Enums.EnumName("بازگشت از فروش")]
    ReturnSell = 8,
    [Core.Enums.EnumName("انبار به انبار")]
    StoreTransfer = 24,
    [Core.Enums.EnumName("تولید")]
    ProductionProduce = 25,
    [Core.Enums.EnumName("سند افتتاحیه")]
    InitialDoc = 1000

}
