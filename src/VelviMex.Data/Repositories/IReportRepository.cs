/*
 * Report queries that ReportRepository answers: balances of banks, cash funds and persons up to a
 * date, a stock list, and per-person and per-bank statements over a date range; the three paged
 * ones take a page index and size.
 */
using VelviMex.Core.Models;
using VelviMex.Core.Models.Reports;

namespace VelviMex.Data.Repositories
{
    public interface IReportRepository
    {
        List<HesabBankModel> GetHesabBank(DateTime date);
        List<HesabNaghdiModel> GetHesabNaghdi(DateTime date, int debitOrCredit);
        IPagedList<HesabShakhsModel> GetHesabShakhs(int pageIndex, int pageSize, int departmentId, DateTime date, int debitOrCredit);
        IPagedList<MojudiKalaModel> GetMojudiKala(int pageIndex, int pageSize, int groupId, int storeId, DateTime date, int stockState);
        List<SuratHesabShakhsModel> GetSuratHesabShakhs(int personId, DateTime fromDate, DateTime toDate, bool showDetails, bool showSummery, int branchId);
        IPagedList<SuratHesabBankModel> GetSuratHesabBank(int pageIndex, int pageSize, int bankId, int transactionItemType, DateTime fromDate, DateTime toDate);
    }
}
