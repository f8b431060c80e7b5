/*
 * Stores a token string tied to a person and an application id, together with an ExpirationDate.
 */
using System;

namespace VelviMex.Core.Domian
{
    public class Token
    {
        public int Id { get; set; }
        public string token { get; set; }
        public int PersonId { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int ApplicationId { get; set; }
    }
}
