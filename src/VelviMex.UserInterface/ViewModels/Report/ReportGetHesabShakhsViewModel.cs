/*
 * Carries paging values, a department id, a date and an integer debit-or-credit selector for a
 * report request.
 */
using VelviMex.Core.Models;

namespace VelviMex.UserInterface.ViewModels.Report
{
    public class ReportGetHesabShakhsViewModel
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int DepartmentId { get; set; }

        public DateTime date { get; set; }
        public int debitOrCredit { get; set; }
    }
}
