namespace VelviMex.Core.Models.Reports;
/// <summary>
/// Amounts, PersonId and LastTransactionDate are strings already formatted for display, so parse
/// them before comparing or sorting.
/// </summary>
public class HesabShakhsModel
{
    /// <summary>
    /// نام
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// نام خانوادگی
    /// </summary>
    public string Lastname { get; set; }
    /// <summary>
    /// کد حساب
    /// </summary>
    public string Number { get; set; }
    /// <summary>
    /// بدهکار
    /// </summary>
    public string credit { get; set; }
    /// <summary>
    /// بستانکار
    /// </summary>
    public string debit { get; set; }
    /// <summary>
    /// مانده
    /// </summary>
    public string Sum { get; set; }
    /// <summary>
    /// توضیحات
    /// </summary>
    public string comment { get; set; }
    /// <summary>
    /// نام مستعار
    /// </summary>
    public string nickname { get; set; }
    /// <summary>
    /// شرکت
    /// </summary>
    public string Company { get; set; }
    /// <summary>
    /// شماره شخص
    /// </summary>
    public string PersonId { get; set; }
    /// <summary>
    /// تاریخ آخرین تراکنش
    /// </summary>
    public string LastTransactionDate { get; set; }
}
