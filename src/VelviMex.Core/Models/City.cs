/*
 * Data holder for a city entry with a ParentId link and a name.
 */
namespace VelviMex.Core.Models;
public class City
{
    public int Id { get; set; }
    public int ParentId { get; set; }
    public string Name { get; set; }
}
