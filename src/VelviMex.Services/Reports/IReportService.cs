/*
 * Contract for report queries, each returning model rows for one report. Some return plain lists
 * and others paged IPagedList results, filtered by dates, person, bank, store, group or
 * department. Two helpers render one TransactionItem as action and detail text.
 */
using VelviMex.Core.Models;
using VelviMex.Core.Models.Reports;
using System;
using System.Collections.Generic;
using VelviMex.Core.Domian;

namespace VelviMex.Services.Reports
{
    public interface IReportService
    {
        /// <summary>
        /// PageIndex and PageSize select which slice of the report comes back in the IPagedList.
        /// </summary>
        IPagedList<MojudiKalaModel> GetMojudiKala(Int32 PageIndex, Int32 PageSize, int GroupId, int StoreId, DateTime date, int stockState);
        List<HesabBankModel> GetHesabBank(DateTime date);
        /// <summary>
        /// BranchId defaults to 0 when omitted.
        /// </summary>
        List<SuratHesabShakhsModel> GetSuratHesabShakhs(Int32 PersonId, DateTime FromDate, DateTime ToDate, Boolean cShowDetails, Boolean cShowSummery, Int32 BranchId = 0);
        List<HesabNaghdiModel> GetHesabNaghdi(DateTime date, int debitOrCredit);
        IPagedList<HesabShakhsModel> GetHesabShakhs(int PageIndex, int PageSize, int DepartmentId, DateTime date, int debitOrCredit);
        IPagedList<SuratHesabBankModel> GetSuratHesabBank(int PageIndex, int PageSize, int bankId, int transactionItemType, DateTime FromDate, DateTime ToDate);
        string GetActionString(TransactionItem transactionItem);
        string GetDetailString(TransactionItem transactionItem);

    }
}
