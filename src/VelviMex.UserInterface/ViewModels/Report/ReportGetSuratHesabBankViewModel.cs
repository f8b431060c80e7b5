/*
 * Paged report request filtered by bankId, transactionItemType and the FromDate to ToDate range.
 */
using VelviMex.Core.Domian;

namespace VelviMex.UserInterface.ViewModels.Report;

public class ReportGetSuratHesabBankViewModel
{
    public int PageIndex { get; set; }

    public int PageSize { get; set; }

    public int bankId { get; set; }

    public int transactionItemType { get; set; }

    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }
}
