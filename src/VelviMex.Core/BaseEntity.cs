/*
 * Supplies an int Id to entity classes derived from it.
 */
namespace VelviMex.Core
{
    public class BaseEntity
    {
        public int Id { get; set; }
    }
}
