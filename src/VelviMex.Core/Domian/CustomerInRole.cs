/*
 * Maps a PersonId, marked as the key, to one CustomerRoleId.
 */
using System.ComponentModel.DataAnnotations;

namespace VelviMex.Core.Domian
{
    public class CustomerInRole
    {
        [Key]
        public int PersonId { get; set; }
        public int CustomerRoleId { get; set; }
    }
}
