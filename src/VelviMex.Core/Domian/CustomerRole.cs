/*
 * Holds the id and name of one customer role.
 */
namespace VelviMex.Core.Domian
{
    public class CustomerRole
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
