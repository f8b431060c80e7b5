/*
 * Wraps the single Id used to fetch one invoice.
 */
namespace VelviMex.UserInterface.ViewModels.Invoice;

public class InvoiceGetInvoiceViewModel
{
    public int Id { get; set; }
}
