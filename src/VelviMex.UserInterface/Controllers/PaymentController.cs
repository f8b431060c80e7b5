/*
 * Provides read-only lookup lists of banks and financial funds from the payment service. Each list
 * is projected to value/Name pairs before it is returned.
 */
using VelviMex.Services.Payments;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class PaymentController : ControllerBase
    {
        #region Services
        private readonly IPaymentService _paymentService;
        #endregion

        #region Ctor
        public PaymentController(IPaymentService paymentService)
        {
            _paymentService = paymentService;
        }
        #endregion


        [Route("/Payment/GetAllBanks")]
        [HttpGet]
        public IActionResult GetAllBanks()
        {
            var banks = _paymentService.GetAllBanks();

            // The projection keeps only id, renamed to value, and Name, so no other fields of the
            // bank entity are sent to the client.
            var result = banks.Select(x => new { value = x.id, Name = x.Name }).ToList();

            return Ok(result);
        }

        [Route("/Payment/GetAllFinancialFunds")]
        [HttpGet]
        public IActionResult GetAllFinancialFunds()
        {
            var funds = _paymentService.GetAllFinancialFunds();

            // Uses the same value/Name shape as GetAllBanks, so clients can handle both lists the
            // same way.
            var result = funds.Select(x => new { value = x.id, Name = x.Name }).ToList();

            return Ok(result);
        }
    }
}
