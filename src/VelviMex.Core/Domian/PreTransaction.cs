/*
 * Holds the fields of a transaction header as a settable class over BaseEntity. It has the same
 * members as Transaction except BranchId, and keeps TransactionType and TransactionSubType as
 * plain ints.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class PreTransaction : BaseEntity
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
    }
}
