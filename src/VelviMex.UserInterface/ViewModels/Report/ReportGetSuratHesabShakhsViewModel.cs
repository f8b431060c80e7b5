/*
 * Report request for one person between FromDate and ToDate, with two boolean flags, a nullable
 * PrintId and a BranchId.
 */
namespace VelviMex.UserInterface.ViewModels.Report;

public class ReportGetSuratHesabShakhsViewModel
{
    public int PersonId { get; set; }

    public DateTime FromDate { get; set; }

    public DateTime ToDate { get; set; }

    public bool ShowDetails { get; set; }

    public bool ShowSummery { get; set; }
    
    public int? PrintId { get; set; }
    
    public int BranchId { get; set; }
}
