/*
 * Serves report queries as POST endpoints. Each binds its filters from a JSON body view model and
 * passes them field by field to the report service. The stock, person-balance and bank-statement
 * reports come back as paged lists, and the others as plain lists, which ASP.NET Core serializes
 * directly. Most actions set the status code to 200 before calling the service.
 */
using VelviMex.Core.Models;
using VelviMex.Core.Models.Reports;
using VelviMex.Services.Reports;
using VelviMex.UserInterface.ViewModels.Report;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class ReportController : ControllerBase
    {
        private readonly IReportService _reportService;

        public ReportController(IReportService reportService)
        {
            _reportService = reportService;
        }

        [Route("/Report/GetMojudiKala")]
        [HttpPost]
        public IPagedList<MojudiKalaModel> GetMojudiKala(ReportGetMojudiKalaViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            // Page index and size pass straight through, so their base and limits are whatever the
            // service's paging applies. The other four arguments filter by group, store, date and
            // stock state.
            return _reportService.GetMojudiKala(model.PageIndex
                , model.PageSize
                , model.GroupId
                , model.StoreId
                , model.date
                , model.StockState);
        }

        [Route("/Report/GetHesabNaghdi")]
        [HttpPost]
        public List<HesabNaghdiModel> GetHesabNaghdi(ReportGetHesabNaghdiViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            return _reportService.GetHesabNaghdi(model.Date,model.DebitOrCredit);
        }

        [Route("/Report/GetHesabBank")]
        [HttpPost]
        public List<HesabBankModel> GetHesabBank(ReportGetHesabBankViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            return _reportService.GetHesabBank(model.Date);
        }

        [Route("/Report/GetSuratHesabShakhs")]
        [HttpPost]
        public List<SuratHesabShakhsModel> GetSuratHesabShakhs(ReportGetSuratHesabShakhsViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            // Six values are forwarded positionally, so their order must follow the service
            // signature. FromDate and ToDate bound the statement period for the chosen person.
            return _reportService.GetSuratHesabShakhs(model.PersonId, model.FromDate, model.ToDate, model.ShowDetails, model.ShowSummery, model.BranchId);
        }

        [Route("/Report/GetHesabShakhs")]
        [HttpPost]
        public IPagedList<HesabShakhsModel> GetHesabShakhs(ReportGetHesabShakhsViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            return _reportService.GetHesabShakhs(model.PageIndex,model.PageSize,model.DepartmentId,model.date,model.debitOrCredit);
        }

        [Route("/Report/GetSuratHesabBank")]
        [HttpPost]
        public IPagedList<SuratHesabBankModel> GetSuratHesabBank(ReportGetSuratHesabBankViewModel model)
        {
            // This action does not set the status code itself and relies on the framework default
            // of 200 for a returned object.
            return _reportService.GetSuratHesabBank(model.PageIndex,model.PageSize, model.bankId,model.transactionItemType,model.FromDate,model.ToDate);
        }

    }
}
