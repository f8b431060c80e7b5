/*
 * Exposes the whole contents of three repositories: customer roles, customer-to-role assignments
 * and tier prices. Each is returned as a new list built by ToList on every call, with no
 * filtering, joining or caching.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace VelviMex.Services.TierPrices
{
    /// <summary>
    /// Tier price service
    /// </summary>
    public class TierPriceService : ITierPriceService
    {
        #region Fields

        private readonly IRepository<CustomerRole> _customerRoleRepository;
        private readonly IRepository<CustomerInRole> _customerInRoleRepository;
        private readonly IRepository<TierPrice> _tierPriceRepository;

        #endregion

        #region Ctor

        public TierPriceService(IRepository<CustomerRole> customerRoleRepository, IRepository<CustomerInRole> customerInRoleRepository, IRepository<TierPrice> tierPriceRepository)
        {
            _customerRoleRepository = customerRoleRepository;
            _customerInRoleRepository = customerInRoleRepository;
            _tierPriceRepository = tierPriceRepository;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the customer role assignments
        /// </summary>
        public IList<CustomerInRole> GetCustomerInRoles()
        {

            // Every assignment row is returned unfiltered, and linking customers to roles is left
            // to the caller.
            return _customerInRoleRepository.GetAll().ToList();
        }

        /// <summary>
        /// Gets a customer roles
        /// </summary>
        public IList<CustomerRole> GetCustomerRoles()
        {
            return _customerRoleRepository.GetAll().ToList();
        }


        /// <summary>
        /// Gets tier Prices
        /// </summary>
        public IList<TierPrice> GetTierPrices()
        {

            // All tier prices are returned whatever the customer role, and nothing here links them
            // to CustomerInRole rows.
            return _tierPriceRepository.GetAll().ToList();
        }

        #endregion
    }
}
