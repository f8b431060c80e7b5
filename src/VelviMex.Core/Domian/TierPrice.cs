/*
 * Sets a product's Price for one customer role, keyed by ProductId and CustomerRoleId.
 */
namespace VelviMex.Core.Domian
{
    public class TierPrice : BaseEntity
    {
        public int ProductId { get; set; }
        public int CustomerRoleId { get; set; }
        public decimal Price { get; set; }
    }

    
    
}
