/*
 * Filter for one person's invoices between FromDate and ToDate, with BranchId not marked required.
 */
using System.ComponentModel.DataAnnotations;

namespace VelviMex.UserInterface.ViewModels.Invoice;

public class InvoiceGetInvoiceListViewModel
{
    [Required]
    public int PersonId { get; set; }

    [Required]
    public DateTime FromDate { get; set; }

    [Required]
    public DateTime ToDate { get; set; }

    public int BranchId { get; set; }
}
