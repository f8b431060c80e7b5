/*
 * Identifies an existing type by Id and carries its new Name and Comment.
 */
namespace VelviMex.UserInterface.ViewModels.IncomeExpense;

public class IncomeExpenseEditTypeViewModel
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Comment { get; set; }
}
