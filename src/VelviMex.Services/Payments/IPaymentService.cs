/*
 * Contract returning bank accounts and financial-fund accounts, each as a list of Account.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.Payments
{
    public interface IPaymentService
    {
        IList<Account> GetAllBanks();
        IList<Account> GetAllFinancialFunds();
    }
}
