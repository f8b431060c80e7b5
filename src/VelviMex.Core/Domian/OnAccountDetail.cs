/*
 * Data holder with a due date, payment and batch numbers, a same-person flag and a decimal delay
 * percent.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class OnAccountDetail
    {
        public int id { get; set; }
        public DateTime DueDate { get; set; }
        public int PaymentNo { get; set; }
        public bool TheSamePerson { get; set; }
        public int BatchNo { get; set; }
        public decimal DelayPercent { get; set; }
    }
}
