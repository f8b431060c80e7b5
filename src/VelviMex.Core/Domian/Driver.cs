/*
 * Links a transaction id, marked as the key, to a driver id.
 */
using System.ComponentModel.DataAnnotations;

namespace VelviMex.Core.Domian
{
    public class Driver
    {
        [Key]
        public int IdTransaction { get; set; }
        public int IdDriver { get; set; }
    }
}
