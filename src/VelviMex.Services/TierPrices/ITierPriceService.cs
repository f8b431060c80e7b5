/*
 * Contract listing customer roles, customer-role memberships and tier prices, each as a full list.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.TierPrices
{
    public interface ITierPriceService
    {
       IList<CustomerRole> GetCustomerRoles();
       IList<CustomerInRole> GetCustomerInRoles();
       IList<TierPrice> GetTierPrices();
    }
}
