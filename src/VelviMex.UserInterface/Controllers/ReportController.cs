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

            var result = _reportService.GetMojudiKala(model.PageIndex
                , model.PageSize
                , model.GroupId
                , model.StoreId
                , model.date
                , model.StockState);

            return result;
        }

        [Route("/Report/GetHesabNaghdi")]
        [HttpPost]
        public List<HesabNaghdiModel> GetHesabNaghdi(ReportGetHesabNaghdiViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            var result = _reportService.GetHesabNaghdi(model.Date,model.DebitOrCredit);

            return result;
        }

        [Route("/Report/GetHesabBank")]
        [HttpPost]
        public List<HesabBankModel> GetHesabBank(ReportGetHesabBankViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            var result = _reportService.GetHesabBank(model.Date);

            return result;
        }

        [Route("/Report/GetSuratHesabShakhs")]
        [HttpPost]
        public List<SuratHesabShakhsModel> GetSuratHesabShakhs(ReportGetSuratHesabShakhsViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            var result = _reportService.GetSuratHesabShakhs(model.PersonId, model.FromDate, model.ToDate, model.ShowDetails, model.ShowSummery, model.BranchId);

            return result;
        }

        [Route("/Report/GetHesabShakhs")]
        [HttpPost]
        public IPagedList<HesabShakhsModel> GetHesabShakhs(ReportGetHesabShakhsViewModel model)
        {
            HttpContext.Response.StatusCode = 200;

            var result = _reportService.GetHesabShakhs(model.PageIndex,model.PageSize,model.DepartmentId,model.date,model.debitOrCredit);

            return result;
        }

        [Route("/Report/GetSuratHesabBank")]
        [HttpPost]
        public IPagedList<SuratHesabBankModel> GetSuratHesabBank(ReportGetSuratHesabBankViewModel model)
        {
            return _reportService.GetSuratHesabBank(model.PageIndex,model.PageSize, model.bankId,model.transactionItemType,model.FromDate,model.ToDate);
        }

    }
}
