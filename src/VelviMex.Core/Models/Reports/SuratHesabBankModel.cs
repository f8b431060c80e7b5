/*
 * Report row for bank account lines in which every value, amounts and dates included, is a string.
 * Formatting therefore happens before the row is filled, and nothing here parses or totals the
 * values.
 */
namespace VelviMex.Core.Models.Reports;
public class SuratHesabBankModel
{
    /// <summary>
    /// ID is a string here, unlike the int ids of the domain classes.
    /// </summary>
    public string ID { get; set; }
    public string Number { get; set; }
    public string AccountName { get; set; }
    public string Date { get; set; }
    /// <summary>
    /// برداشت
    /// </summary>
    public string credit { get; set; }
    /// <summary>
    /// واریز
    /// </summary>
    public string debit { get; set; }
    /// <summary>
    /// مانده
    /// </summary>
    public string sum { get; set; }
    /// <summary>
    /// sumBasedOnDue is a second running figure stored beside sum, and nothing here derives it.
    /// </summary>
    public string sumBasedOnDue { get; set; }
    public string Type { get; set; }
    public string TransactionSubType { get; set; }
    /// <summary>
    /// نام بانک
    /// </summary>
    public string PersonName { get; set; }
    public string externaldocno { get; set; }
    public string Comment { get; set; }
    public string Username { get; set; }
    public string itemComment { get; set; }

}
