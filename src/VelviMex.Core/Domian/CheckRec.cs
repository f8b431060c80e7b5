/*
 * Data holder for a check record. Beyond the fields it shares with CheckPay, it carries bank
 * identity strings, FromPerson and ToPerson links, and InBank and DeliveryToPerson flags.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class CheckRec
    {
        public int id { get; set; }
        public decimal CheckNo { get; set; }
        /// <summary>
        /// Here amount and returned are lowercase, while CheckPay has Amount and Returned.
        /// Name-based mapping, such as the column names ListToDataTable builds from property names,
        /// follows this exact casing.
        /// </summary>
        public decimal amount { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime OperationDate { get; set; }
        public string OrderOf { get; set; }
        public string Notes { get; set; }
        public int Status { get; set; }
        public string BankName { get; set; }
        public string BankBranch { get; set; }
        public string RoutingNo { get; set; }
        public string NameOnAccount { get; set; }
        public bool returned { get; set; }
        public DateTime ReturnedDate { get; set; }
        public int BankId { get; set; }
        public bool InBank { get; set; }
        /// <summary>
        /// InBankDate, like ReturnedDate, is non-nullable and defaults to DateTime.MinValue.
        /// </summary>
        public DateTime InBankDate { get; set; }
        public int FromPerson { get; set; }
        public int ToPerson { get; set; }
        public bool DeliveryToPerson { get; set; }
        public string ShabaNumber { get; set; }
        public string NationalCode { get; set; }
        public string BranchCode { get; set; }
    }
}
