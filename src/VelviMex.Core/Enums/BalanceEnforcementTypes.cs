/*
 * Chooses whether a balance check is ignored, shown as a warning or treated as an error.
 */
namespace VelviMex.Core.Enums
{
    public enum BalanceEnforcementTypes
    {
        Ignore = 0,
        Warning = 1,
        Error = 2,
    }
}
