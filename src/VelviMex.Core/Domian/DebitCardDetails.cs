/*
 * Data holder pairing an id with a card number string.
 */
namespace VelviMex.Core.Domian
{
    public class DebitCardDetails
    {
        public int id { get; set; }
        public string CardNo { get; set; }
    }
}
