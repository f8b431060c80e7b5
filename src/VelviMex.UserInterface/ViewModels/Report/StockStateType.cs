/*
 * Stock-level states for reports.
 */
namespace VelviMex.UserInterface.ViewModels.Report;

public enum StockStateType
{
    Default = 0,
    /// <summary>
    /// Values 1 and 2 are skipped, so any stored or compared numbers must use these explicit
    /// values.
    /// </summary>
    Zero = 3,
    GreaterThanZero = 4,
    LessThanZero = 5,
}
