/*
 * Carries a date and an integer debit-or-credit selector for a report request.
 */
using VelviMex.Core.Models;

namespace VelviMex.UserInterface.ViewModels.Report
{
    public class ReportGetHesabNaghdiViewModel
    {
        public DateTime Date { get; set; }
        public int DebitOrCredit { get; set; }
    }
}
