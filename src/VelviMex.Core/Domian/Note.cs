/*
 * Data holder pairing an id with a serial number string.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class Note
    {
        public int id { get; set; }
        public String SerialNo { get; set; }
    }
}
