/*
 * Data holder for a check record with a decimal CheckNo and Amount, a CheckbookId link and status
 * flags.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class CheckPay
    {
        public int id { get; set; }
        public decimal CheckNo { get; set; }
        public decimal Amount { get; set; }
        public DateTime DueDate { get; set; }
        /// <summary>
        /// CashedDate and ReturnedDate are non-nullable and read DateTime.MinValue until they are
        /// set.
        /// </summary>
        public DateTime CashedDate { get; set; }
        public string OrderOf { get; set; }
        public string Notes { get; set; }
        public int CheckbookId { get; set; }
        public bool Destroyed { get; set; }
        public int Status { get; set; }
        public bool Returned { get; set; }
        public DateTime ReturnedDate { get; set; }
        public int ToPerson { get; set; }
    }
}
