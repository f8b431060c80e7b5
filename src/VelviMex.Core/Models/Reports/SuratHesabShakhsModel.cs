/*
 * Report row in which only id is an int. Amounts, dates, counts and sumSign are strings that
 * arrive already formatted.
 */
namespace VelviMex.Core.Models.Reports;
public class SuratHesabShakhsModel
{
    public int id {get; set; }
    public string date {get; set; }
    public string transactionsubtype {get; set; }
    public string description {get; set; }
    public string credit {get; set; }
    public string debit {get; set; }
    public string sum {get; set; }
    public string comment {get; set; }
    public string unitprice {get; set; }
    public string count {get; set; }
    public string transid {get; set; }
    public string number {get; set; }
    public string externaldocno {get; set; }
    public string sumSign { get; set; }
    public string branchName { get; set; }
}
