/*
 * Data holder for a department's name, nick name and comment.
 */
namespace VelviMex.Core.Domian
{
    public class Department
    {
        public int id { get; set; }
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Comment { get; set; }
    }
}
