/*
 * Returns every department from the department service as the body of GET /Department/GetAll. The
 * controller adds no filtering, paging or shaping of its own.
 */
using VelviMex.Services.Departments;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class DepartmentController : ControllerBase
    {
        private readonly IDepartmentService _departmentService;
        public DepartmentController(IDepartmentService departmentService)
        {
            _departmentService = departmentService;
        }

        [Route("/Department/GetAll")]
        [HttpGet]
        public IActionResult GetAll()
        {
            return Ok(_departmentService.GetAllDepartments());
        }
    }
}
