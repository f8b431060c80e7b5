/*
 * Records one serial number against a transaction through TransactionId.
 */
namespace VelviMex.Core.Domian
{
    public class Serial
    {
        public int Id { get; set; }
        public int TransactionId { get; set; }
        public string SerialNo { get; set; }
    }
}
