/*
 * Contract for saving one transaction together with its items, returning an int.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.IncomeExpense
{
    public interface IIncomeExpenseService
    {
        int Insert(Transaction transaction, List<TransactionItem> transactionItems);
    }
}
