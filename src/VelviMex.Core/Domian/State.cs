/*
 * Holds a state's id and name; Zone refers to a state by StateId.
 */
namespace VelviMex.Core.Domian
{
    public class State
    {
        public int Id { get; set; }
        public string StateName { get; set; }
    }
}
