/*
 * Contract for product data: lookup by id, name or barcode, groups and group membership, tier
 * prices, properties and stock quantities. Formatting helpers turn decimal counts and unit prices
 * into text, using a conversion ratio between a small and a big unit. Two methods return a last
 * sell price as a string, overall or to one person.
 */
using VelviMex.Core.Domian;
using System;
using System.Collections.Generic;

namespace VelviMex.Services.Products
{
    public interface IProductService
    {
        IList<Product> GetAll();
        Product Get(Int32 productId);
        IList<Product> SearchByName(String name);
        IList<ProductGroup> GetAllGroups();
        IList<Product> GetProductsByGroup(Int32 groupId);
        IList<TierPrice> GetAllTierPricesOfProduct(Int32 productId);
        Decimal GetProductQuantity(Int32 productId);
        /// <summary>
        /// This overload adds a store id in front of the product id.
        /// </summary>
        Decimal GetProductQuantity(Int32 storeId, Int32 productId);
        IList<ProductInGroup> GetAllProductInGroups();
        IList<ProductBarcode> GetAllProductBarcodes();
        Product GetProductByBarcode(String barcode);
        String GetCountString(Decimal Count, Boolean DecimalUnit);
        String GetCountStringWithUnit(Decimal ConvertionRatio, Boolean DecimalUnit, String Unit, String BigUnit, Decimal Count);
        String UnitPriceBigAndSmall(Decimal ConvertionRatio, Decimal unitPrice, String BigUnit, Decimal Count);
        string LastSellPirce(int ProductId);
        string LastSellPriceTo(int ProductId, int PersonId);
        List<ProdProperty> GetPropertiesOfProduct(int ProductId);
    }
}
