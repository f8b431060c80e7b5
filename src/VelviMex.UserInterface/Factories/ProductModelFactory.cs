/*
 * Builds view models that combine a product's own fields with its tier prices and current
 * quantity, both fetched from the product service for each product. The list method and the single
 * method copy the same fields by hand, so a field added to one must also be added to the other to
 * keep the two outputs alike. Each mapped product costs two service calls, so a list of n products
 * makes 2n calls.
 */
using VelviMex.Core.Domian;
using VelviMex.Services.Products;
using VelviMex.UserInterface.ViewModels.Product;

namespace VelviMex.UserInterface.Factories
{
    public class ProductModelFactory : IProductModelFactory
    {
        /// <summary>
        /// Used only for the per-product tier price and quantity lookups.
        /// </summary>
        private readonly IProductService _productService;

        public ProductModelFactory(IProductService productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// An empty list returns an empty result without any service calls. A null list is not
        /// accepted, because Any() throws on it.
        /// </summary>
        public List<ProductWithTierPricesViewModel> PrepareProductsWithTierPrices(List<Product> model)
        {
            var result = new List<ProductWithTierPricesViewModel>();
            if (!model.Any())
            {
                return result;
            }

            // Produces one view model per product, in input order. A product that appears twice
            // yields two view models and repeats both lookups.
            foreach (Product product in model)
            {
                // Whatever GetAllTierPricesOfProduct returns is copied into a list at mapping
                // time, so each view model holds its own fixed list.
                result.Add(new ProductWithTierPricesViewModel()
                {
                    Id = product.Id,
                    BigUnit = product.BigUnit,
                    BuyPrice = product.BuyPrice,
                    BuyExpirationDate = product.BuyExpirationDate,
                    BuySerialNo = product.BuySerialNo,
                    Code = product.Code,
                    Comment = product.Comment,
                    ConvertionRatio = product.ConvertionRatio,
                    DecimalUnit = product.DecimalUnit,
                    DepartmentId = product.DepartmentId,
                    Formula = product.Formula,
                    hidden = product.hidden,
                    ImageLink = product.ImageLink,
                    IsService = product.IsService,
                    maxAvail = product.maxAvail,
                    minAvail = product.minAvail,
                    Name = product.Name,
                    NickName = product.NickName,
                    OtherSellPrices = product.OtherSellPrices,
                    PercentDiscount = product.PercentDiscount,
                    ProdCode = product.ProdCode,
                    ProdDiscount = product.ProdDiscount,
                    ProfitInPercent = product.ProfitInPercent,
                    SaleExpirationDate = product.SaleExpirationDate,
                    SaleSerialNo = product.SaleSerialNo,
                    SellPrice = product.SellPrice,
                    ShowPriceForBigUnit = product.ShowPriceForBigUnit,
                    StroeId = product.StroeId,
                    Taxable = product.Taxable,
                    Unit = product.Unit,
                    UnitWeight = product.UnitWeight,
                    TierPrices = _productService.GetAllTierPricesOfProduct(product.Id).ToList(),
                    Qty = _productService.GetProductQuantity(product.Id)
                });
            }
            return result;
        }

        /// <summary>
        /// Null input returns null and makes no service calls. Any other product gets the same
        /// mapping as in the list method.
        /// </summary>
        public ProductWithTierPricesViewModel PrepareProductWithTierPrices(Product product)
        {
            if (product == null)
            {
                return null;
            }

            // Only TierPrices and Qty are taken from the service; every other value is copied one
            // to one from the product.
            return new ProductWithTierPricesViewModel()
            {
                Id = product.Id,
                BigUnit = product.BigUnit,
                BuyPrice = product.BuyPrice,
                BuyExpirationDate = product.BuyExpirationDate,
                BuySerialNo = product.BuySerialNo,
                Code = product.Code,
                Comment = product.Comment,
                ConvertionRatio = product.ConvertionRatio,
                DecimalUnit = product.DecimalUnit,
                DepartmentId = product.DepartmentId,
                Formula = product.Formula,
                hidden = product.hidden,
                ImageLink = product.ImageLink,
                IsService = product.IsService,
                maxAvail = product.maxAvail,
                minAvail = product.minAvail,
                Name = product.Name,
                NickName = product.NickName,
                OtherSellPrices = product.OtherSellPrices,
                PercentDiscount = product.PercentDiscount,
                ProdCode = product.ProdCode,
                ProdDiscount = product.ProdDiscount,
                ProfitInPercent = product.ProfitInPercent,
                SaleExpirationDate = product.SaleExpirationDate,
                SaleSerialNo = product.SaleSerialNo,
                SellPrice = product.SellPrice,
                ShowPriceForBigUnit = product.ShowPriceForBigUnit,
                StroeId = product.StroeId,
                Taxable = product.Taxable,
                Unit = product.Unit,
                UnitWeight = product.UnitWeight,
                TierPrices = _productService.GetAllTierPricesOfProduct(product.Id).ToList(),
                Qty = _productService.GetProductQuantity(product.Id)
            };
        }
    }
}
