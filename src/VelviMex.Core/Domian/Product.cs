/*
 * Holds a product's catalog data as a settable class over BaseEntity: names, code, store and
 * department ids, the unit pair, prices, tax, discount and serial or expiry tracking flags.
 */
namespace VelviMex.Core.Domian
{
    public class Product: BaseEntity
    {
        public string Name { get; set; }
        /// <summary>
        /// Only the members marked with ? are declared nullable. The other strings have no
        /// initializer either, so they also start as null on a new instance.
        /// </summary>
        public string? NickName { get; set; }
        public string Code { get; set; }
        public string? Comment { get; set; }
        public int StroeId { get; set; }
        public int DepartmentId { get; set; }
        public bool DecimalUnit { get; set; }
        public string BigUnit { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// ConvertionRatio has no initializer, so it starts at zero.
        /// </summary>
        public decimal ConvertionRatio { get; set; }
        public decimal BuyPrice { get; set; }
        public decimal SellPrice { get; set; }
        public string OtherSellPrices { get; set; }
        public bool IsService { get; set; } = false;
        public bool Taxable { get; set; } = false;
        public decimal minAvail { get; set; } = 0;
        public decimal maxAvail { get; set; } = 0;
        public bool ProfitInPercent { get; set; } = false;
        public bool ShowPriceForBigUnit { get; set; }
        public string Formula { get; set; }
        public bool hidden { get; set; }
        public string? ImageLink { get; set; }
        public decimal UnitWeight { get; set; }
        public bool SaleSerialNo { get; set; } = false;
        public bool SaleExpirationDate { get; set; } = false;
        public bool BuySerialNo { get; set; } = false;
        public bool BuyExpirationDate { get; set; } = false;
        /// <summary>
        /// ProdCode and TaxPercent are nullable, so null here means no value rather than zero.
        /// ProdCode's explicit null is the same as its default.
        /// </summary>
        public int? ProdCode { get; set; } = null;
        public decimal ProdDiscount { get; set; } = 0;
        public bool PercentDiscount { get; set; } = false;
        public decimal ConsumerPrice { get; set; } = 0;
        public string? MovadianUnitCode { get; set; }
        public string? MovadianProductId { get; set; }
        public decimal? TaxPercent { get; set; }


    }
}
