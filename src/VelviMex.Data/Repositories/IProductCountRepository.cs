/*
 * Reads a product's quantity, by department id or by product alone.
 */
namespace VelviMex.Data.Repositories
{
    public interface IProductCountRepository
    {
        decimal GetProductQuantity(int departmentId, int productId);
        decimal GetProductQuantity(int productId);
    }
}
