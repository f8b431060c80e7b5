/*
 * Reads the latest net unit price from SaleProp rows through hand-written SQL, either for a
 * product overall or within one person's transactions. The EF context supplies only its connection
 * string, and each method opens its own SqlConnection and runs a parameterised scalar query. The
 * decimal result comes back as a string, or as an empty string when no row is found or the value
 * cannot be converted.
 */
using VelviMex.Data.DataBaseContext;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;
using System.Data;

namespace VelviMex.Data.Repositories
{
    public class ProductPriceRepository : IProductPriceRepository
    {
        private readonly IConfiguration _configuration;
        public ProductPriceRepository(IConfiguration configuration)
        {
            _configuration = configuration;
        }
        /// <summary>
        /// Among items with a negative count, returned = 0, Type 130 and PersonId equal to the
        /// product id, this takes the row with the latest dbTransactions.Date. The price is
        /// unitprice minus the discount spread over the absolute count, so unitprice 10, discount 4
        /// and count -2 give 10 - 4/2 = 8.0000, and isnull turns a null result into 0.
        /// </summary>
        public string LastSellPirce(int ProductId)
        {
            string query = @"select top 1 convert(decimal(18,4), isnull(unitprice - discount/abs([count]), 0)) lastPrice
                    from dbSaleProp s  WITH (NOLOCK)
                    inner join dbTransactionItems ti  WITH (NOLOCK)
                    on ti.detailsId = s.id 
                    inner join dbTransactions t  WITH (NOLOCK)
                    on ti.transId = t.id
                    where count < 0 and ti.PersonId = @ProductId and returned = 0 AND ti.[Type] = 130 
                    order by t.Date desc";
            using var context = new VelviMexContext(_configuration);
            using (var conn = new SqlConnection(context.Database.GetConnectionString()))
            {
                conn.Open();
                var curCommand = new SqlCommand(query, conn);
                curCommand.Parameters.Add("@ProductId", SqlDbType.Int).Value = ProductId;
                // ExecuteScalar yields null when the query returns no row, and that case falls
                // through to the empty string below.
                var res = curCommand.ExecuteScalar();
                if (res != null)
                {
                    try
                    {
                        // Convert.ToString formats with the current culture, so the decimal
                        // separator follows the thread's culture, and any conversion error is
                        // caught and returned as an empty string.
                        return Convert.ToString(Convert.ToDecimal(res));
                    }
                    catch
                    {
                        return "";
                    }
                }
                return "";

            }
        }

        /// <summary>
        /// This runs the same query as LastSellPirce with an extra filter on the transaction's
        /// personid, giving the latest price for the product within that person's transactions.
        /// Both ids are bound as int parameters.
        /// </summary>
        public string LastSellPriceTo(int ProductId, int PersonId)
        {
            string query = @"select top 1 convert(decimal(18,4), isnull(unitprice - discount/abs([count]), 0)) lastPrice
                        from dbSaleProp s  WITH (NOLOCK)
                        inner join dbTransactionItems ti  WITH (NOLOCK)
                        on ti.detailsId = s.id
                        inner join dbTransactions t  WITH (NOLOCK)
                        on ti.transId = t.id
                        where count < 0 and ti.PersonId = @ProductId and t.personid = @PersonId and returned = 0 AND ti.[Type] = 130 
                        order by t.Date desc";
            using var context = new VelviMexContext(_configuration);
            using (var conn = new SqlConnection(context.Database.GetConnectionString()))
            {
                conn.Open();
                var curCommand = new SqlCommand(query, conn);
                curCommand.Parameters.Add("@ProductId", SqlDbType.Int).Value = ProductId;
                curCommand.Parameters.Add("@PersonId", SqlDbType.Int).Value = PersonId;
                var res = curCommand.ExecuteScalar();
                if (res != null)
                {
                    try
                    {
                        return Convert.ToString(Convert.ToDecimal(res));
                    }
                    catch
                    {
                        return "";
                    }
                }
                return "";
            }
        }
    }
}
