/*
 * Same shape as InvoiceServiceViewModel but over the Pre types, with no constructor, so its lists
 * start null.
 */
namespace VelviMex.UserInterface.ViewModels.Invoice;

public class PreInvoiceServiceViewModel
{
    public VelviMex.Core.Domian.PreTransaction transaction { get; set; }

    public List<VelviMex.Core.Domian.PreTransactionItem> transactionItems { get; set; }

    public List<VelviMex.Core.Domian.PreSaleProp> saleProps { get; set; }
}
