/*
 * Contract for turning an income/expense insert view model into the model handed to the
 * income/expense service.
 */
using VelviMex.UserInterface.ViewModels.IncomeExpense;
using VelviMex.Core.Domian;

namespace VelviMex.UserInterface.Factories;

public interface IIncomeExpenseFactory
{
    public IncomeExpenseInsertServiceViewModel PrepareIncomeExpenseServiceModel(IncomeExpenseInsertViewModel model);
}
