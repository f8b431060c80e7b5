/*
 * Groups an order, its line items and its payments; none of the lists is initialised.
 */
using VelviMex.Core.Domian;
using VelviMex.UserInterface.ViewModels.Payment;

namespace VelviMex.UserInterface.ViewModels.Invoice;

public class InvoiceInsertViewModel
{
    public Order Order { get; set; }

    public List<OrderItem> OrderItems { get; set; }

    public List<PaymentViewModel> Payments { get; set; }
}
