/*
 * Data holder for a person record. It holds names and profile text, marketer, employee and
 * shareholder flags with their start dates and comments, salary and credit amounts, identity and
 * bank number strings, and driver and car details.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class Person
    {
        /// <summary>
        /// The constructor sets nothing. Strings start null, numbers start at zero, flags start
        /// false and the start dates start at DateTime.MinValue.
        /// </summary>
        public Person()
        {
        }

        public int id { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string middleName { get; set; }
        public string company { get; set; }
        public string jobTitle { get; set; }
        public string comment { get; set; }
        public string picture { get; set; }
        public string title { get; set; }
        public string nickName { get; set; }
        public int ownerId { get; set; }
        public string TaxId { get; set; }
        public bool IsMarketer { get; set; }
        public DateTime MarketerStartDate { get; set; }
        public string MarketerComment { get; set; }
        public bool IsEmployee { get; set; }
        public DateTime EmployeeStartDate { get; set; }
        public string EmployeeComment { get; set; }
        public bool IsShareHolder { get; set; }
        public string ShareHolderComment { get; set; }
        public int SalaryPeriod { get; set; }
        public decimal Salary { get; set; }
        public bool TempPerson { get; set; }
        public decimal Credit { get; set; }
        public bool hidden { get; set; }
        public string zipcode { get; set; }
        public string SSN { get; set; }//nationalcode
        public string AccountNumber { get; set; }
        public string ShabaNumber { get; set; }
        public string CardNumber { get; set; }
        public string ImageLink { get; set; }
        /// <summary>
        /// Kind, Genre and ZoneId are the only nullable value-type properties, so for these three
        /// null can mean unset, separate from zero.
        /// </summary>
        public byte? Kind { get; set; }
        public byte? Genre { get; set; }
        public int? ZoneId { get; set; }
        public string CertificateNumber { get; set; }
        public int PonyType { get; set; }
        public bool IsDriver { get; set; }
        public string CarName { get; set; }
        public string PlaqueNo { get; set; }
        public string Code { get; set; }
    }
}
