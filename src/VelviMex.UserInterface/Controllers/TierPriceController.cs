/*
 * Read-only GET endpoints that expose tier-pricing reference data from the tier price service.
 * Role assignments and tier prices are returned as the service gives them, while customer roles
 * are trimmed to Id and Name.
 */
using VelviMex.Core.Domian;
using VelviMex.Services.TierPrices;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class TierPriceController : ControllerBase
    {
        private readonly ITierPriceService _tierPriceService;

        public TierPriceController(ITierPriceService tierPriceService)
        {
            _tierPriceService = tierPriceService;
        }

        [Route("/TierPrice/GetCustomerInRoles")]
        [HttpGet]
        public IActionResult GetCustomerInRoles()
        {
            return Ok(_tierPriceService.GetCustomerInRoles());
        }

        [Route("/TierPrice/GetCustomerRoles")]
        [HttpGet]
        public IActionResult GetCustomerRoles()
        {
            // The projection stays lazy here and runs only when the JSON serializer enumerates it
            // after the action returns.
            return Ok(_tierPriceService.GetCustomerRoles().Select(x => new { Id=x.Id,Name=x.Name }));
        }

        [Route("/TierPrice/GetTierPrices")]
        [HttpGet]
        public IActionResult GetTierPrices()
        {
            return Ok(_tierPriceService.GetTierPrices());
        }

    }
}
