namespace VelviMex.Core.Models.Reports;
public class HesabBankModel
{
    /// <summary>
    /// نام بانک
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// شماره حساب
    /// </summary>
    public string Number { get; set; }
    /// <summary>
    /// بدهکار
    /// </summary>
    public string debt { get; set; }
    /// <summary>
    /// بستانکار
    /// </summary>
    public string balance { get; set; }
    /// <summary>
    /// مانده
    /// </summary>
    public string sum { get; set; }
    /// <summary>
    /// توضیحات
    /// </summary>
    public string comment { get; set; }
}
