/*
 * Holds one row of transaction item data. Every field, including amounts, prices, discounts, tax
 * and weight, is a nullable string, so any arithmetic needs parsing first and a missing value
 * shows up as null.
 */
namespace VelviMex.UserInterface.BullshitCodesInJalvatec; 

#region Classes

public class TransactionItemRow
{
    public string? cPRIndex { get; set; }
    public string? cPRRowNo { get; set; }
    public string? cPRAction { get; set; }
    public string? cCode { get; set; }
    public string? cPRAmount { get; set; }
    public string? Column1 { get; set; }
    public string? cPRCashValue { get; set; }
    public string? cPRCAshValue1 { get; set; }
    public string? cPRCashValue2 { get; set; }
    public string? cPRDiscount { get; set; }
    /// <summary>
    /// Property casing varies here and on cPRCAshValue1, so anything that matches these names
    /// case-sensitively must use them exactly as spelled.
    /// </summary>
    public string? CPRPriceAfterDiscount { get; set; }
    public string? CPRPriceAfterDiscount2 { get; set; }
    public string? CPRPriceAfterDiscount3 { get; set; }
    public string? cPRStore { get; set; }
    public string? cPRDepartment { get; set; }
    public string? cPRProperties { get; set; }
    public string? cPRComments { get; set; }
    public string? cPRNotes { get; set; }
    public string? cPRDesc { get; set; }
    public string? cPRTax { get; set; }
    public string? cPRPriceWithoutDiscount { get; set; }
    public string? cPRPayable { get; set; }
    public string? cPRUnitName { get; set; }
    public string? cWeight { get; set; }
    public string? colSerial { get; set; }
}
#endregion
