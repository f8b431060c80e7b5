/*
 * Identifies an invoice to print by InvoiceId and isPre; printId is nullable, so it can be left
 * unset.
 */
using VelviMex.Core.Domian;

namespace VelviMex.UserInterface.ViewModels.Print
{
    public class PrintInvoiceViewModel
    {
        public int userId { get; set; }
        
        public bool isPre { get; set; }

        public int InvoiceId { get; set; }

        public int? printId { get; set; }
    }
}
