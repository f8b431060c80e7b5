/*
 * Lists all stores, projecting each one to an anonymous object with only Id and Name so no other
 * store fields reach the JSON. The result is materialized with ToList before it is returned.
 */
using VelviMex.Services.Stores;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class StoreController : ControllerBase
    {
        private readonly IStoreService _storeService;

        public StoreController(IStoreService storeService)
        {
            _storeService = storeService;
        }

        [Route("/Store/GetAll")]
        [HttpGet]
        public IActionResult GetAll()
        {

            return Ok( _storeService.GetAllStores().Select(x => new { Id = x.id, Name = x.Name }).ToList());
        }
    }
}
