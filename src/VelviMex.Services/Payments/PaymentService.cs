/*
 * Reads Account rows through one repository and filters them by data type to list either banks or
 * cash funds. Each call runs a fresh query and returns a materialized list.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using VelviMex.Core.Enums;

namespace VelviMex.Services.Payments
{
    public class PaymentService : IPaymentService
    {
        #region Fields
        private readonly IRepository<Account> _accountRepository;
        #endregion Fields

        #region Ctor
        public PaymentService(
            IRepository<Account> accountRepository
            )
        {
            _accountRepository = accountRepository;
        }
        #endregion

        #region Methods

        public IList<Account> GetAllBanks()
        {
            return _accountRepository.AsQueryable().Where(x => x.DataType == (int)AccountDataTypes.Bank).ToList();
        }
        public IList<Account> GetAllFinancialFunds()
        {
            // Funds must match all three conditions: cash data type, cash account type, and parent
            // id 34. Cash accounts under any other parent are left out.
            return _accountRepository.AsQueryable().Where(x => x.DataType == (int)AccountDataTypes.Cash && x.ParentId == 34 && x.AccAccountType == (int)AccAccountTypes.Cash).ToList();
        }
        #endregion
    }
}
