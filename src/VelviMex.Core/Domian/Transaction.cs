/*
 * Holds a transaction header: date, number, amount, type and subtype ints, comment, user, two
 * person ids with their names, external document number, marketer and branch. It matches
 * PreTransaction member for member, plus BranchId.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class Transaction : BaseEntity
    {
        public DateTime Date { get; set; }
        public int Number { get; set; }
        public decimal amount { get; set; }
        public int TransactionType { get; set; }
        public string Comment { get; set; }
        public int UserId { get; set; }
        public int PersonId { get; set; }
        public string ExternalDocNo { get; set; }
        public int Marketer { get; set; }
        public int TransactionSubType { get; set; }
        public int secPersonId { get; set; }
        public string PersonName { get; set; }
        public string SecPersonName { get; set; }
        public int BranchId { get; set; }
    }
}
