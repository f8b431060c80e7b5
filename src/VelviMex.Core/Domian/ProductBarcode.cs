/*
 * Links one barcode string to a product through ProductId.
 */
namespace VelviMex.Core.Domian
{
    public class ProductBarcode
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public string Barcode { get; set; }
    }
}
