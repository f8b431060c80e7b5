/*
 * Extends the domain Product with a decimal quantity and a tier-price list that the constructor
 * starts empty rather than null.
 */
using VelviMex.Core.Domian;

namespace VelviMex.UserInterface.ViewModels.Product;

public class ProductWithTierPricesViewModel : Core.Domian.Product
{
    public ProductWithTierPricesViewModel()
    {
        TierPrices = new List<TierPrice>();
    }
    
    public decimal Qty { get; set; }
 
    public List<TierPrice> TierPrices { get; set; }
}
