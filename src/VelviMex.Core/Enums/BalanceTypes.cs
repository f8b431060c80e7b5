/*
 * Chooses whether negative balances, positive balances or both apply.
 */
namespace VelviMex.Core.Enums
{
    public enum BalanceTypes
    {
        NegativeOnly = 0,
        PositiveOnly = 1,
        Both = 2,
    }
}
