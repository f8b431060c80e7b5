/*
 * Reply carrying one decimal quantity.
 */
namespace VelviMex.UserInterface.ViewModels.Product;

public class ProductGetQuantityResponseViewModel
{
    public decimal Quantity { get; set; }
}
