using System;
using System.Collections.Generic;
using VelviMex.Core.Domian;
using VelviMex.UserInterface.ViewModels.Payment;

namespace VelviMex.UserInterface.ViewModels.IncomeExpense;

/// <summary>
/// Input for recording one income or expense: IsIncome picks which, and Amount, Account and
/// DepartmentId describe the entry.
/// </summary>
public class IncomeExpenseInsertViewModel
{
    public DateTime CreationDate { get; set; }
    public decimal Amount { get; set; }
    public int UserId { get; set; }
    public bool IsIncome { get; set; }
    public int Account { get; set; }
    public int DepartmentId { get; set; }
    public string Comment { get; set; }
    /// <summary>
    /// Payments is not initialised, so it stays null unless the caller sets it.
    /// </summary>
    public List<PaymentViewModel> Payments { get; set; }
}
