/*
 * Record of one bank document's number and its bank's name.
 */
namespace VelviMex.Core.Domian
{
    public class PayDepositDetails
    {
        public int id { get; set; }
        public string BankDocNo { get; set; }
        public string BankName { get; set; }
    }
}
