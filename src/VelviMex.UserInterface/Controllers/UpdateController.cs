/*
 * Reports version information to clients: the Android app version and download address held by the
 * update service, plus the web service's own build version, display name and database version.
 */
using VelviMex.Core.Models.Update;
using VelviMex.Services.Companies;
using VelviMex.Services.Update;
using VelviMex.UserInterface.ViewModels.Update;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Reflection;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class UpdateController : ControllerBase
    {
        /// <summary>
        /// Services
        /// </summary>
        private readonly IUpdateService _updateService;
        private readonly ICompanyService _companyService;

        public UpdateController(IUpdateService updateService,
            ICompanyService companyService)
        {
            _updateService = updateService;
            _companyService = companyService;
        }

        [HttpGet, Route("/Update/Index")]
        public IActionResult Index()
        {
            return Ok(new UpdateIndexViewModel
            {
                Version = _updateService.GetCurrentVersionOfAndroid(),
                UpdateAddress = _updateService.GetDownloadUrlOfAnroid(),
            });
        }

        [HttpGet, Route("/Update/GetVersion")]
        public VersionModel GetVersion()
        {
            // The informational version attribute is read from this assembly. If the build did not
            // set it, the fallback 1.0.0 is reported instead.
            var assembly = Assembly.GetExecutingAssembly();
            var fileVersion = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            var version = fileVersion?.InformationalVersion ?? "1.0.0";

            // The default company's name is appended to a fixed prefix. With no default company,
            // the null-conditional yields null and the concatenation leaves only the prefix. The
            // database version is the update service's value converted with ToString.
            return new VersionModel
            {
                Version = version,
                Key = "VelviMex",
                Name = "-وب سرویس" + _companyService.GetDefaultCompany()?.companyName,
                DatabaseVersion = _updateService.GetCurrentVersionOfWebService().ToString()
            };
        }

    }
}
