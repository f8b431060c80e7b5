/*
 * Returns last sale prices as strings; the stock report shows LastSellPirce directly.
 */
namespace VelviMex.Data.Repositories
{
    public interface IProductPriceRepository
    {
        string LastSellPirce(int ProductId);
        string LastSellPriceTo(int ProductId, int PersonId);
    }
}
