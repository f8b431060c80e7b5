/*
 * Contract for finding the Person tied as driver to a transaction id.
 */
using VelviMex.Core.Domian;

namespace VelviMex.Services.Drivers
{
    public interface IDriverService
    {
        Person GetDriverOfTransaction(int transactionId);
    }
}
