namespace VelviMex.Core.Domian
{
    /// <summary>
    /// DetailsType of goods lines: Buy is what the invoice factories stamp on them.
    /// </summary>
    public enum enDetailsType
    {
        Buy = 6,
        BuyReturn = 16,
    }
}
