/*
 * Name and Comment for a new type; unlike the edit model, it has no Id.
 */
using VelviMex.UserInterface.ViewModels.Payment;

namespace VelviMex.UserInterface.ViewModels.IncomeExpense
{
    public class IncomeExpenseInsertTypeViewModel
    {
        public string Name { get; set; }
        public string Comment { get; set; }
    }
}
