/*
 * Contract that builds tier-price view models from domain products.
 */
using VelviMex.Core.Domian;
using VelviMex.UserInterface.ViewModels.Product;
using System.Collections.Generic;

namespace VelviMex.UserInterface.Factories;

#region Classes
public interface IProductModelFactory
{
    /// <summary>
    /// The list overload and the single-product overload return the same view model type, so one
    /// form can be used for both.
    /// </summary>
    public List<ProductWithTierPricesViewModel> PrepareProductsWithTierPrices(List<Product> model);
    public ProductWithTierPricesViewModel PrepareProductWithTierPrices(Product model);
}
#endregion
