using VelviMex.Core.Models;
using VelviMex.Services.Reports.Models;

namespace VelviMex.UserInterface.ViewModels.Report
{
    public class ReportGetHesabBankViewModel
    {
        public DateTime Date { get; set; }
    }
}
