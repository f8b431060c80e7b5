/*
 * Finds the person who drove a given transaction in two steps: it takes the first driver link row
 * with that transaction id, then loads the person whose id equals that row's IdDriver.
 */
using System.Linq;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.Drivers
{
    public class DriverService : IDriverService
    {
        private readonly IRepository<Driver> _driverRepository;
        private readonly IRepository<Person> _personRepository;

        public DriverService(IRepository<Driver> driverRepository, IRepository<Person> personRepository)
        {
            _driverRepository = driverRepository;
            _personRepository = personRepository;
        }

        public Person GetDriverOfTransaction(int transactionId)
        {

            var driver = _driverRepository.AsQueryable().Where(x => x.IdTransaction == transactionId).FirstOrDefault();

            // With no link row the person lookup is skipped; null also comes back when the linked
            // person does not exist.
            if (driver == null)
                return null;

            return _personRepository.AsQueryable().Where(x => x.id == driver.IdDriver).FirstOrDefault();
        }



    }
}
