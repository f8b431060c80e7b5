/*
 * Asks for the quantity of one product in one store.
 */
namespace VelviMex.UserInterface.ViewModels.Product;

public class ProductGetQuantityViewModel
{
    public int ProductId { get; set; }

    public int StoreId { get; set; }
}
