/*
 * Wraps a list of Transaction entities as a single model.
 */
using VelviMex.Core.Domian;

namespace VelviMex.UserInterface.ViewModels.Report
{
    public class ReportGetInvoiceList
    {
        public List<Transaction> Transactions { get; set; }
    }
}
