/*
 * Names a product group and points to a parent group through ParentId, which is a non-nullable
 * int.
 */
namespace VelviMex.Core.Domian
{
    public class ProductGroup
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string Comment { get; set; }
        public int ParentId { get; set; }
    }
}
