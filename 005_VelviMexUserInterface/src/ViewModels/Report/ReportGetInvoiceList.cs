using VelviMex.Core.Domian;
using VelviMex.Services.Reports.Models;
using VelviMex.Services.Responses;

namespace VelviMex.UserInterface.ViewModels.Report
{
    public class ReportGetInvoiceList
    {
        public List<Transaction> Transactions { get; set; }
    }
}
