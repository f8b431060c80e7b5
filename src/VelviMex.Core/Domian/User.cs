/*
 * Holds a user's login, contact and telephony settings, plus default store, department, cashbox
 * and bank ids.
 */
using System.ComponentModel.DataAnnotations;

namespace VelviMex.Core.Domian
{
    public class User
    {
        /// <summary>
        /// [Key] makes PersonId the primary key, so a person has at most one User row and the user
        /// shares the person's id instead of having its own.
        /// </summary>
        [Key]
        public int PersonId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string perm { get; set; }
        public string forwardTel { get; set; }
        public int backupUser { get; set; }
        public string primaryEmail { get; set; }
        public string smsPhoneNo { get; set; }
        public string findMeNumbers { get; set; }
        public string Pin { get; set; }
        /// <summary>
        /// CurrentState and CurrentInactiveStateId are plain ints, and no link to another type is
        /// declared here.
        /// </summary>
        public int CurrentState { get; set; }
        public int CurrentInactiveStateId { get; set; }
        public string FirstNamePron { get; set; }
        public string LastNamePron { get; set; }
        public string NickNamePron { get; set; }
        public string FirstNameDigits { get; set; }
        public string LastNameDigits { get; set; }
        public string NickNameDigits { get; set; }
        public string Extension { get; set; }
        public string Ring { get; set; }
        public string SerializedProps { get; set; }
        public bool Active { get; set; }
        public int StoreId { get; set; }
        public int DepartmentId { get; set; }
        public int CashboxId { get; set; }
        public int BankId { get; set; }
    }
}
