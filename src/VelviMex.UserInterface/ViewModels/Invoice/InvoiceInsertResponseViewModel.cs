/*
 * An empty type: this reply shape carries no properties.
 */
namespace VelviMex.UserInterface.ViewModels.Invoice;

public class InvoiceInsertResponseViewModel
{
}
