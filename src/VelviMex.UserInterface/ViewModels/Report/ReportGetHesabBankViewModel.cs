/*
 * Carries a single date as input for one report request.
 */
using VelviMex.Core.Models;

namespace VelviMex.UserInterface.ViewModels.Report
{
    public class ReportGetHesabBankViewModel
    {
        public DateTime Date { get; set; }
    }
}
