/*
 * Groups a domain transaction with its items and sale properties, and declares the Order and
 * OrderItem shapes used by the invoice input models.
 */
namespace VelviMex.UserInterface.ViewModels.Invoice;

public class InvoiceServiceViewModel
{
    /// <summary>
    /// Both lists start empty rather than null, while transaction starts null.
    /// </summary>
    public InvoiceServiceViewModel()
    {
        transactionItems = new List<VelviMex.Core.Domian.TransactionItem>();
        saleProps = new List<VelviMex.Core.Domian.SaleProp>();
    }

    public VelviMex.Core.Domian.Transaction transaction { get; set; }

    public List<VelviMex.Core.Domian.TransactionItem> transactionItems { get; set; }

    public List<VelviMex.Core.Domian.SaleProp> saleProps { get; set; }
}

/// <summary>
/// Inside this namespace, the name Order resolves to this class before any type imported by a using
/// directive, so InvoiceInsertViewModel uses it.
/// </summary>
public class Order
{
    public int Id { get; set; }

    public bool isPre { get; set; }

    public int Type { get; set; }

    public int UserId { get; set; }

    public int MarketerId { get; set; }

    public string Comment { get; set; }

    public int CustomerId { get; set; }

    public decimal OrderTotal { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public bool IsDiscountPerUnit { get; set; }
}

/// <summary>
/// One order line; OrderId holds the Id of its Order, and the quantity, tax, discount and cost
/// amounts are decimals.
/// </summary>
public class OrderItem
{
    public int OrderId { get; set; }

    public int ProductId { get; set; }

    public decimal Quantity { get; set; }

    public decimal Tax { get; set; }

    public decimal Discount { get; set; }

    public decimal Cost { get; set; }

    public int StoreId { get; set; }

    public int departmentId { get; set; }

    public string Comment { get; set; }
}
