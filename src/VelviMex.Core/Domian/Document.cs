/*
 * Stores raw file bytes together with their extension and an int Table tag.
 */
namespace VelviMex.Core.Domian
{
    public class Document
    {
        public int Id { get; set; }
        public byte[] Doc { get; set; }
        public int Table { get; set; }
        public string Extension { get; set; }
    }
}
