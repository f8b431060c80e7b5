/*
 * Holds a city name and the id of the State it belongs to.
 */
namespace VelviMex.Core.Domian
{
    public class Zone
    {
        public int Id { get; set; }
        public string CityName { get; set; }
        public int StateId { get; set; }

    }
}
