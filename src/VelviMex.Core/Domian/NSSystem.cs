/*
 * Holds three version numbers, and the Version property itself is marked as the key.
 */
using System.ComponentModel.DataAnnotations;

namespace VelviMex.Core.Domian
{
    public class NSSystem
    {
        [Key]
        public int Version { get; set; }

        public int CustomVersion { get; set; }
        public int webVersion { get; set; }
    }
}
