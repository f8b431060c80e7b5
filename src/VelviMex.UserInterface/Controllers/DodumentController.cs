/*
 * Returns one document from the document service at GET /Dodument/Get. The route has no id
 * segment, so Id is bound from the query string, as in /Dodument/Get?Id=5.
 */
using VelviMex.Services.Documents;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class DodumentController : ControllerBase
    {
        private readonly IDocumentService _documentService;
        public DodumentController(IDocumentService documentService)
        {
            _documentService = documentService;
        }

        [Route("/Dodument/Get")]
        [HttpGet]
        public IActionResult Get(int Id)
        {
            return Ok(_documentService.GetDocument(Id));
        }
    }
}
