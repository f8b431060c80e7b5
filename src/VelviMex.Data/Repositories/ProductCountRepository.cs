/*
 * Sums the Count of SaleProp rows linked to TransactionItem rows of type Buy or BuyReturn, with
 * one overload also narrowing by AccId. Each call creates and disposes its own VelviMexContext
 * from the injected configuration, so the repository shares no context between calls.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.DataBaseContext;
using Microsoft.Extensions.Configuration;
using System.Linq;

namespace VelviMex.Data.Repositories
{
    public class ProductCountRepository : IProductCountRepository
    {
        private readonly IConfiguration _configuration;
        public ProductCountRepository(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// The sum runs in the database. An item matches when its PersonId equals productId and its
        /// AccId equals departmentId, and it joins to the SaleProp whose Id equals its detailsId.
        /// Items with no such SaleProp add nothing, so matching counts 5 and 2 give 7.
        /// </summary>
        public decimal GetProductQuantity(int departmentId, int productId)
        {
            using var context = new VelviMexContext(_configuration);
            var sqlBasic = context.Set<TransactionItem>().AsQueryable();
            var sqlSaleProp = context.Set<SaleProp>().AsQueryable();
            var watingCount = (from transactionItem in sqlBasic
                               join saleProp in sqlSaleProp on new { salprobId = transactionItem.detailsId } equals new { salprobId = saleProp.Id }
                               where transactionItem.PersonId == productId && transactionItem.AccId == departmentId &&
                                (transactionItem.DetailsType == (int)enDetailsType.Buy || transactionItem.DetailsType == (int)enDetailsType.BuyReturn)
                               select saleProp.Count).Sum();
            return watingCount;
        }

        /// <summary>
        /// This uses the same join and type filter as the overload above but drops the AccId
        /// condition, so it totals over every AccId value.
        /// </summary>
        public decimal GetProductQuantity(int productId)
        {
            using var context = new VelviMexContext(_configuration);
            var sqlBasic = context.Set<TransactionItem>().AsQueryable();
            var sqlSaleProp = context.Set<SaleProp>().AsQueryable();
            var watingCount = (from transactionItem in sqlBasic
                               join saleProp in sqlSaleProp on new { salprobId = transactionItem.detailsId } equals new { salprobId = saleProp.Id }
                               where transactionItem.PersonId == productId &&
                                (transactionItem.DetailsType == (int)enDetailsType.Buy || transactionItem.DetailsType == (int)enDetailsType.BuyReturn)
                               select saleProp.Count).Sum();
            return watingCount;
        }
    }
}
