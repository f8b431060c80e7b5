/*
 * Links one ProductID to one GroupID under the link's own row id.
 */
namespace VelviMex.Core.Domian
{
    public class ProductInGroup
    {
        public int id { get; set; }
        public int ProductID { get; set; }
        public int GroupID { get; set; }
    }
}
