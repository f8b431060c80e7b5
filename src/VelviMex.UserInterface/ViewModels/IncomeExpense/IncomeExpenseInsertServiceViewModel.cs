/*
 * Groups one domain Transaction with its items for insertion.
 */
namespace VelviMex.UserInterface.ViewModels.IncomeExpense;

public class IncomeExpenseInsertServiceViewModel
{
    /// <summary>
    /// TransactionItems starts as an empty list, not null, while Transaction starts null.
    /// </summary>
    public IncomeExpenseInsertServiceViewModel()
    {
        TransactionItems = new List<VelviMex.Core.Domian.TransactionItem>();
    }
    
    public VelviMex.Core.Domian.Transaction Transaction { get; set; }

    public List<VelviMex.Core.Domian.TransactionItem> TransactionItems { get; set; }
}
