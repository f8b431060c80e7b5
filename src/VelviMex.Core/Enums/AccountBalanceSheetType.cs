/*
 * Sorts accounts into General at zero, or asset, liability and equity, numbered in thousands.
 */
namespace VelviMex.Core.Enums
{

    public enum AccountBalanceSheetType
    {
        General = 0,
        Asset = 1000,
        Liability = 2000,
        Equity = 3000,
    }


}
