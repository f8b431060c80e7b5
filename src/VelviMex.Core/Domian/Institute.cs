/*
 * Data holder for an institute entry with an application id, system name, title, connection
 * string, URL and a Started flag.
 */
namespace VelviMex.Core.Domian
{
    public class Institute
    {
        public int Id { get; set; }
        public int ApplicationId { get; set; }
        public string SystemName { get; set; }
        public string Title { get; set; }
        public string ConnectionString { get; set; }
        public string Url { get; set; }
        public bool Started { get; set; }
    }
}
