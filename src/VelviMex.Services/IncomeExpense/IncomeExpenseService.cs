/*
 * Stores a transaction header together with its items. The header is inserted and saved before any
 * item so that each item can copy transaction.Id into transId, and the items are then saved one at
 * a time in list order. Items whose AccId is 43 first get a new on-account details record from the
 * injected details service, and the id it returns becomes the item's detailsId. The header's Id is
 * returned.
 */
using System.Collections.Generic;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using VelviMex.Services.OnAccountDetails;

namespace VelviMex.Services.IncomeExpense
{
    public class IncomeExpenseService : IIncomeExpenseService
    {
        private readonly IRepository<Transaction> _transactionRepository;
        private readonly IRepository<TransactionItem> _transactionItemRepository;
        private readonly IOnAccountDetailsService _onAccountDetailsService;

        public IncomeExpenseService(IRepository<Transaction> transactionRepository, IRepository<TransactionItem> transactionItemRepository, IOnAccountDetailsService onAccountDetailsService)
        {
            _transactionRepository = transactionRepository;
            _transactionItemRepository = transactionItemRepository;
            _onAccountDetailsService = onAccountDetailsService;
        }

        public int Insert(Transaction transaction, List<TransactionItem> transactionItems)
        {
            _transactionRepository.Insert(transaction);
            _transactionRepository.SaveChanges();

            foreach (var transactionItem in transactionItems)
            {
                // Overwrites any transId the caller set, so items always attach to the header
                // saved just above.
                transactionItem.transId = transaction.Id;
                if(transactionItem.AccId == 43)
                {
                    transactionItem.detailsId = _onAccountDetailsService.Insert(true);
                }
                _transactionItemRepository.Insert(transactionItem);
                _transactionItemRepository.SaveChanges();
            }

            return transaction.Id;
        }

    }
}
