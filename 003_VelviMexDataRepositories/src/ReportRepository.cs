using Microsoft.Extensions.Configuration;
using VelviMex.Core.Models;
using VelviMex.Core.Models.Reports;

namespace VelviMex.Data.Repositories
{
    public class ReportRepository : IReportRepository
    {
        private readonly IConfiguration _configuration;

        public ReportRepository(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public List<HesabBankModel> GetHesabBank(DateTime date) => throw new NotImplementedException();
        public List<HesabNaghdiModel> GetHesabNaghdi(DateTime date, int debitOrCredit) => throw new NotImplementedException();
        public IPagedList<HesabShakhsModel> GetHesabShakhs(int pageIndex, int pageSize, int departmentId, DateTime date, int debitOrCredit) => throw new NotImplementedException();
        public IPagedList<MojudiKalaModel> GetMojudiKala(int pageIndex, int pageSize, int groupId, int storeId, DateTime date, int stockState) => throw new NotImplementedException();
        public List<SuratHesabShakhsModel> GetSuratHesabShakhs(int personId, DateTime fromDate, DateTime toDate, bool showDetails, bool showSummery, int branchId) => throw new NotImplementedException();
        public IPagedList<SuratHesabBankModel> GetSuratHesabBank(int pageIndex, int pageSize, int bankId, int transactionItemType, DateTime fromDate, DateTime toDate) => throw new NotImplementedException();
    }
}
