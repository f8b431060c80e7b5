/*
 * Carries the same per-line price, quantity, discount and ten free text fields as SaleProp, field
 * for field, on top of BaseEntity.
 */
namespace VelviMex.Core.Domian
{
    /// <summary>
    /// Staged copy of SaleProp for a pre-invoice line; keep the two shapes in step.
    /// </summary>
    public class PreSaleProp : BaseEntity
    {
        public decimal UnitPrice { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// Decimal, so a staged line may hold a fractional quantity.
        /// </summary>
        public decimal Count { get; set; }
        public int departmentId { get; set; }
        public int fromId { get; set; }
        public bool Returned { get; set; }
        public bool canMerge { get; set; }
        public string Prop1 { get; set; }
        public string Prop2 { get; set; }
        public string Prop3 { get; set; }
        public string Prop4 { get; set; }
        public string Prop5 { get; set; }
        public string Prop6 { get; set; }
        public string Prop7 { get; set; }
        public string Prop8 { get; set; }
        public string Prop9 { get; set; }
        public string Prop10 { get; set; }
        public int UsedFrom { get; set; }
        public decimal AvailableFromManualCalc { get; set; }
        /// <summary>
        /// Nullable, unlike the other amounts, so a staged line can carry no profit value at all.
        /// </summary>
        public decimal? Profit { get; set; }
        public bool ShowDiscountInPercent { get; set; }
        public decimal RemainingExcludeSalesReturns { get; set; }
    }
}
