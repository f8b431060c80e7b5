/*
 * Contract for converting invoice view models into the models the invoice service takes.
 */
using VelviMex.UserInterface.ViewModels.Invoice;

namespace VelviMex.UserInterface.Factories;

#region Classes

public interface IInvoiceModelFactory
{
    public InvoiceServiceViewModel PrepareInsertInvoiceServiceViewModel(InvoiceInsertViewModel model);
    /// <summary>
    /// The same insert view model can yield either an invoice or a pre-invoice service model.
    /// </summary>
    public PreInvoiceServiceViewModel PrepareInsertPreInvoiceServiceViewModel(InvoiceInsertViewModel model);
    /// <summary>
    /// Receive-and-remittance input maps to an invoice service model as well.
    /// </summary>
    public InvoiceServiceViewModel PrepareRecieveServiceViewModel(ReceiveAndRemittanceViewModel model);
}
#endregion
