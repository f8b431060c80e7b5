/*
 * Exposes two POST endpoints that share no state beyond the injected authentication service and
 * configuration. Active checks an activation code and device identifier against a remote service
 * whose URL is read from configuration. SignIn checks credentials through the authentication
 * service and returns a token together with a person id.
 */
using VelviMex.Core.Helpers;
using VelviMex.Services.Authentication;
using VelviMex.UserInterface.ViewModels.Auth;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class AuthController : ControllerBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IConfiguration _configuration;
        public AuthController(IAuthenticationService authenticationService, IConfiguration configuration)
        {
            _authenticationService = authenticationService;
            _configuration = configuration;
        }

        [Route("/Auth/Active")]
        [HttpPost]
        public async Task<IActionResult> Active(AuthActiveViewModel model)
        {
            // Both values are required, and whitespace-only counts as missing. Unlike SignIn, this
            // endpoint answers 401 rather than 400 when input is missing.
            if (string.IsNullOrWhiteSpace(model.Code) || string.IsNullOrWhiteSpace(model.MacAddress))
            {
                return Unauthorized();
            }

            // Trimming happens after the emptiness check, so " AB12 " and "AB12" reach the
            // activation service identically.
            model.MacAddress = model.MacAddress.Trim();
            model.Code = model.Code.Trim();

            // The URL comes from the "AppSettings:ActivationUrl" configuration key, and the MAC
            // address is sent as DeviceCode. The response body in Item1 is never read; only the
            // status code in Item2 decides the outcome.
            var result = RestHelper.PostWithTuple<AuthActiveResponseViewModel, JalvatecActivationIndexViewModel>(_configuration["AppSettings:ActivationUrl"], new JalvatecActivationIndexViewModel()
            {
                DeviceCode = model.MacAddress,
                Application = 2,//هویت سی از هویت نرم افزار کسب می شود
                Code = model.Code
            });

            // A null result or any status other than 200, including other 2xx codes such as 201,
            // falls through to 401.
            if (result != null && result.Item2 == System.Net.HttpStatusCode.OK)//کد آکتیو وجود داشت
            {
                return Ok();
            }
            return Unauthorized();
        }

        [Route("/Auth/SignIn")]
        [HttpPost]
        public IActionResult SignIn(AuthSignInViewModel model)
        {
            // Missing credentials give 400, which keeps them distinct from the 401 returned for
            // wrong credentials.
            if (string.IsNullOrWhiteSpace(model.UserName) || string.IsNullOrWhiteSpace(model.Password))
            {
                return BadRequest();
            }


            // The token is filled through the out parameter whatever the result, so on failure
            // whatever the service leaves there is still sent back in the 401 body.
            var result = _authenticationService.CheckUserNameAndPassword(model.UserName, model.Password, out string token);

            // PersonId is -1 on failure. On success the user is looked up a second time by user
            // name to get the id.
            var returnModel = new AuthSignInResponseViewModel()
            {
                Token = token,
                PersonId = result ? _authenticationService.Get(model.UserName).PersonId : -1
            };

            if (result)
            {
                return Ok(returnModel);
            }

            return Unauthorized(returnModel);
        }


    }
}
