/*
 * Serves product data from several repositories: lookups by id, group and barcode, tier prices,
 * properties, stock counts and last sale prices. It also has pure helpers that format quantities
 * and unit prices. Group and barcode lookups run in two steps, fetching ids from a link table
 * first and then the products. Stock counts and last-price strings are delegated to dedicated
 * repositories, with stock errors returned as zero. The formatting helpers take number formats
 * from Converter and split counts into big and small units by a conversion ratio.
 */
using VelviMex.Core.Domian;
using VelviMex.Core.Helpers;
using VelviMex.Data.Repositories;
using VelviMex.Services.Configuration;

namespace VelviMex.Services.Products
{
    public class ProductService : IProductService
    {
        #region Fields
        private readonly IRepository<Product> _productRepository;
        private readonly IRepository<TierPrice> _tierPriceRepository;
        private readonly IRepository<SaleProp> _salePropReposity;
        private readonly IRepository<TransactionItem> _transactionItemRepository;
        private readonly ISettingService _settingService;
        private readonly IProductCountRepository _productCountRepository;
        private readonly IRepository<ProductGroup> _productGroupRepository;
        private readonly IRepository<ProductInGroup> _productInGroupRepository;
        private readonly IRepository<ProductBarcode> _productBarcodeRepository;
        private readonly IProductPriceRepository _productPriceRepository;
        private readonly IRepository<ProdProperty> _prodPropertyRepository;
        #endregion Fields

        #region Ctor
        public ProductService(IRepository<Product> productRepository,
            IRepository<TierPrice> tierPriceRepository,
            IRepository<SaleProp> salePropReposity,
            IRepository<TransactionItem> transactionItemRepository,
            ISettingService settingService,
            IProductCountRepository productCountRepository,
            IRepository<ProductGroup> productGroupRepository,
            IRepository<ProductInGroup> productInGroupRepository,
            IRepository<ProductBarcode> productBarcodeRepository,
            IProductPriceRepository productPriceRepository,
            IRepository<ProdProperty> prodPropertyRepository)
        {
            _productRepository = productRepository;
            _tierPriceRepository = tierPriceRepository;
            _salePropReposity = salePropReposity;
            _transactionItemRepository = transactionItemRepository;
            _settingService = settingService;
            _productCountRepository = productCountRepository;
            _productGroupRepository = productGroupRepository;
            _productInGroupRepository = productInGroupRepository;
            _productBarcodeRepository = productBarcodeRepository;
            _productPriceRepository = productPriceRepository;
            _prodPropertyRepository = prodPropertyRepository;
        }
        #endregion Ctor

        #region Methods

        public Product Get(int productId)
        {
            return _productRepository.AsQueryable().Where(x => x.Id == productId).FirstOrDefault();
        }

        public IList<Product> GetAll()
        {
            return _productRepository.GetAll().ToList();
        }
        public IList<ProductGroup> GetAllGroups()
        {
            return _productGroupRepository.GetAll().ToList();
        }
        public IList<TierPrice> GetAllTierPricesOfProduct(int productId)
        {
            return _tierPriceRepository.AsQueryable().Where(x => x.ProductId == productId).ToList();
        }
        public IList<Product> GetProductsByGroup(int groupId)
        {
            // The product ids in the group are materialized first, then used as a Contains filter
            // on products. A group with no members yields an empty list.
            var productIds = _productInGroupRepository.AsQueryable().Where(x => x.GroupID == groupId).Select(x=>x.ProductID).ToList();
            return _productRepository.AsQueryable().Where(x => productIds.Contains(x.Id)).ToList();
        }

        public decimal GetProductQuantity(int productId)
        {
            try
            {
                // Any failure in the count repository is returned as a quantity of 0, which
                // callers cannot tell apart from empty stock.
                return _productCountRepository.GetProductQuantity(productId);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// This overload narrows the count to one store and handles failures the same way.
        /// </summary>
        public decimal GetProductQuantity(int storeId, int productId)
        {
            try
            {
                return _productCountRepository.GetProductQuantity(storeId, productId);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #region Search

        public IList<Product> SearchByName(string name)
        {
            return _productRepository.AsQueryable().Where(x => x.Name.Contains(name)).ToList();
        }
        public IList<ProductInGroup> GetAllProductInGroups()
        {
            return _productInGroupRepository.GetAll().ToList();
        }

        #endregion Search
        public IList<ProductBarcode> GetAllProductBarcodes()
        {
            return _productBarcodeRepository.GetAll().ToList();
        }
        public Product GetProductByBarcode(string barcode)
        {
            // Only the first matching barcode row is used. An unknown barcode gives a null id, so
            // null is returned without a second query.
            var productId = _productBarcodeRepository.AsQueryable().Where(x => x.Barcode == barcode).FirstOrDefault()?.ProductId;
            return productId is null ? null : _productRepository.GetById(productId.Value);
        }

        public string GetCountString(decimal Count, bool DecimalUnit)
        {
            // The sign is dropped, so -5 and 5 print the same. DecimalUnit chooses between the
            // decimal and the whole-number format.
            return Math.Abs(Count).ToString(DecimalUnit ? Converter.NumberFormatWithDecimal : Converter.NumberFormatNoDecimal);
        }

        public string GetCountStringWithUnit(decimal ConvertionRatio, bool DecimalUnit, string Unit, string BigUnit, decimal Count)
        {
            Count = Math.Abs(Count);
            // A ratio of 1 or 0 means there is no separate big unit, and this check also prevents
            // the division by zero below.
            if (ConvertionRatio == 1 || ConvertionRatio == 0)
            {
                return Count.ToString(DecimalUnit ? Converter.NumberFormatWithDecimal : Converter.NumberFormatNoDecimal) + " " + Unit;
            }
            else
            {
                // Example: count 27 with ratio 12 gives FirstPart 2 and SecondPart 3. The output
                // is then "2", the big unit, the literal separator, "3" and the small unit. The
                // big-unit count is always printed without decimals.
                decimal FirstPart = Math.Floor(Count / ConvertionRatio);
                decimal SecondPart = Count - FirstPart * ConvertionRatio;
                // Zero parts leave empty slots, and Trim removes only the outer spaces. For
                // example, 24 at ratio 12 gives "2" plus the big unit, and a count of 0 gives an
                // empty string.
                return string.Format("{0} {1} {2} {3} {4}",
                    FirstPart != 0 ? FirstPart.ToString(Converter.NumberFormatNoDecimal) : "",
                    FirstPart != 0 ? BigUnit : "",
                    FirstPart != 0 && SecondPart != 0 ? "و" : "",
                    SecondPart == 0 ? "" : SecondPart.ToString(DecimalUnit ? Converter.NumberFormatWithDecimal : Converter.NumberFormatNoDecimal),
                    SecondPart == 0 ? "" : Unit
                    ).Trim();
            }
        }
        public string UnitPriceBigAndSmall(decimal ConvertionRatio, decimal unitPrice, string BigUnit, decimal Count)
        {
            Count = Math.Abs(Count);
            // With no real ratio, or with less than one big unit, only the small-unit price is
            // shown.
            if (ConvertionRatio == 1 || ConvertionRatio == 0 || Count < ConvertionRatio)
                return unitPrice.ToString(Converter.NumberFormat);
            else
                if (Math.Floor(Count / ConvertionRatio) * ConvertionRatio == Count)
                return (unitPrice * ConvertionRatio).ToString(Converter.NumberFormat);
            else
                return string.Format("{0} ({1}: {2})",
                                    unitPrice.ToString(Converter.NumberFormat),
                                    BigUnit,
                                    (unitPrice * ConvertionRatio).ToString(Converter.NumberFormat));

        }

        public string LastSellPirce(int ProductId)
        {
            // The string comes as built by the price repository; this method adds no formatting.
            return _productPriceRepository.LastSellPirce(ProductId);
        }

        public string LastSellPriceTo(int ProductId, int PersonId)
        {
            return _productPriceRepository.LastSellPriceTo(ProductId, PersonId);
        }
        public List<ProdProperty> GetPropertiesOfProduct(int ProductId)
        {
            // Returns every property row for the product, or an empty list if there are none.
            return _prodPropertyRepository.AsQueryable().Where(x => x.ProductId == ProductId).ToList();
        }
        #endregion Methods
    }
}
