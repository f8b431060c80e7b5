/*
 * Holds one contact value for a person, tagged by an int type and a comment.
 */
namespace VelviMex.Core.Domian
{
    public class Contact
    {
        public int id { get; set; }
        public int personId { get; set; }
        public int type { get; set; }
        public string contactValue { get; set; }
        public string comment { get; set; }
    }
}
