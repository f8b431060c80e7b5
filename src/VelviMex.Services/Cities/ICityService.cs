/*
 * Contract for getting states and their cities as one flat list.
 */
using VelviMex.Core.Models;
using System.Collections.Generic;
using VelviMex.Core.Domian;

namespace VelviMex.Services.Cities
{
    public interface ICityService
    {
        List<City> GetAllCities();
    }
}
