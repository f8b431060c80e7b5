/*
 * Reply wrapping the product list, each product carrying its tier prices.
 */
namespace VelviMex.UserInterface.ViewModels.Product;

public class ProductGetAllResponseViewModel
{
    public List<ProductWithTierPricesViewModel> Products { get; set; }
}
