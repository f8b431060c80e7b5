/*
 * Returns a person's permissions as the raw string from the person service. Because personId is a
 * simple type, ApiController binds it from the query string even though the action accepts POST.
 */
using VelviMex.Core.Domian;
using VelviMex.Services.Persons;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class SecurityController : ControllerBase
    {
        private readonly IPersonService _personService;

        public SecurityController(IPersonService personService)
        {
            _personService = personService;
        }

        [Route("/Security/GetPermissions")]
        [HttpPost]
        public string GetPermissions(int personId)
        {
            HttpContext.Response.StatusCode=200;

            return _personService.GetPermissions(personId);
        }
    }
}
