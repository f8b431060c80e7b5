/*
 * Builds one flat City list from two repositories. Each State becomes a top-level entry with
 * ParentId 0. Each Zone becomes an entry whose ParentId is its StateId, so callers can rebuild the
 * state/city tree. All states are added before any zone.
 */
using VelviMex.Core.Domian;
using VelviMex.Core.Models;
using VelviMex.Data.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace VelviMex.Services.Cities
{
    public class CityService : ICityService
    {
        private readonly IRepository<State> _stateRepository;
        private readonly IRepository<Zone> _zoneRepository;

        public CityService(IRepository<State> stateRepository, IRepository<Zone> zoneRepository)
        {
            this._stateRepository = stateRepository;
            this._zoneRepository = zoneRepository;
        }


        public List<City> GetAllCities()
        {
            List<City> cities = new List<City>();
            cities.AddRange((_stateRepository.GetAll()).Select(x => new City()
            {
                Id = x.Id,
                Name = x.StateName,
                ParentId = 0
            }).ToList());
            // A zone's CityName becomes Name, and its StateId links it to the state entry with
            // that Id.
            cities.AddRange((_zoneRepository.GetAll()).Select(x => new City()
            {
                Id = x.Id,
                Name = x.CityName,
                ParentId = x.StateId
            }).ToList());

            return cities;
        }
    }
}
