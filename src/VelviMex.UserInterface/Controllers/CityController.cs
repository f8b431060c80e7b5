/*
 * Returns every city from the city service as the body of GET /City/GetAll, with no filtering or
 * paging done in the controller.
 */
using VelviMex.Services.Cities;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class CityController : ControllerBase
    {
        private readonly ICityService _cityService;
        public CityController(ICityService cityService)
        {
            _cityService = cityService;
        }

        [Route("/City/GetAll")]
        [HttpGet]
        public IActionResult GetAll()
        {
            return Ok(_cityService.GetAllCities());
        }
    }
}
