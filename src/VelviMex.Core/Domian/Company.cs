/*
 * Data holder that links a company to a person and carries its own connection string plus a year
 * name and comment.
 */
namespace VelviMex.Core.Domian
{
    public class Company
    {
        public int id { get; set; }
        public int personId { get; set; }
        public string companyName { get; set; }
        public string connectionString { get; set; }
        public string yearName { get; set; }
        public string yearComment { get; set; }
    }
}
