/*
 * Records transactions and their pro-forma counterparts, each kept in its own set of tables: a
 * header, its items, and sale property rows that items point to through detailsId. Insert and
 * InsertPre give the header the next document number and running number, save it, then save each
 * item against the header's Id, storing any matching sale property first so the item can take its
 * new key. The GetLast helpers derive each next value from the newest row by Id, and the read
 * methods filter headers, items and properties or sum on-account amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using VelviMex.Services.OnAccountDetails;
using VelviMex.Core.Enums;

namespace VelviMex.Services.Invoices
{
    public class InvoiceService : IInvoiceService
    {
        private readonly IRepository<Transaction> _transactionRepository;
        private readonly IRepository<TransactionItem> _transactionItemRepository;
        private readonly IRepository<SaleProp> _salePropRepository;
        /// <summary>
        /// The Pre repositories mirror the three above for pro-forma records; nothing here moves
        /// rows between the two sets.
        /// </summary>
        private readonly IRepository<PreTransaction> _preTransactionRepository;
        private readonly IRepository<PreTransactionItem> _preTransactionItemRepository;
        private readonly IRepository<PreSaleProp> _preSalePropRepository;
        private readonly IOnAccountDetailsService _onAccountDetailsService;

        public InvoiceService(IRepository<Transaction> transactionRepository,
            IRepository<TransactionItem> transactionItemRepository, 
            IRepository<SaleProp> salePropRepository, 
            IRepository<PreTransaction> preTransactionRepository, 
            IRepository<PreTransactionItem> preTransactionItemRepository, 
            IRepository<PreSaleProp> preSalePropRepository, 
            IOnAccountDetailsService onAccountDetailsService)
        {
            _transactionRepository = transactionRepository;
            _transactionItemRepository = transactionItemRepository;
            _salePropRepository = salePropRepository;
            _preTransactionRepository = preTransactionRepository;
            _preTransactionItemRepository = preTransactionItemRepository;
            _preSalePropRepository = preSalePropRepository;
            _onAccountDetailsService = onAccountDetailsService;
        }


        /// <summary>
        /// Takes the newest header by Id with the same type and subtype, not the largest number,
        /// and adds one to its ExternalDocNo parsed as an integer, so "41" yields 42. No match, or
        /// a null or blank value, yields 1; text that is not a whole number makes Convert.ToInt32
        /// throw FormatException.
        /// </summary>
        public int GetLastExternalDocNo(int TransactionType, int TransactionSubType)
        {
            var result = _transactionRepository.AsQueryable()
                .Where(transaction => transaction.TransactionType == TransactionType && transaction.TransactionSubType == TransactionSubType)
                .OrderByDescending(x => x.Id)
                .FirstOrDefault()?.ExternalDocNo;

            if (string.IsNullOrWhiteSpace(result))
                return 1;

            return (Convert.ToInt32(result) + 1);
        }

        /// <summary>
        /// Numbers run across every type except Other: the newest such header's Number plus one, so
        /// 17 gives 18. With no such header the projection yields 0 and the result is 1, as it is
        /// for any stored value at or below 0.
        /// </summary>
        public int GetLastNumber()
        {
            var result = _transactionRepository.AsQueryable()
                .Where(transaction => transaction.TransactionType != (int)TransactionTypes.Other)
                .OrderByDescending(transaction => transaction.Id)
                .Select(transaction => transaction.Number)
                .FirstOrDefault();

            if (result <= 0)
                return 1;

            return result + 1;
        }

        /// <summary>
        /// Same newest-row-plus-one rule applied to the detailsId of items with one Type and
        /// DetailsType: 9 gives 10, and no row or a value at or below 0 gives 1.
        /// </summary>
        public int GetLastDetailsId(int type, int detailsType)
        {
            var result = _transactionItemRepository.AsQueryable()
                .Where(transactionItem => transactionItem.Type == type && transactionItem.DetailsType == detailsType)
                .OrderByDescending(transactionItem => transactionItem.Id)
                .Select(transactionItem => transactionItem.detailsId)
                .FirstOrDefault();

            if (result <= 0)
                return 1;

            return result + 1;
        }

        /// <summary>
        /// Overwrites the caller's ExternalDocNo and Number before saving, so values set on the
        /// incoming header are ignored. The caller's saleProps list is changed in place: each
        /// property matched by an item is stored and removed from it.
        /// </summary>
        public int Insert(Transaction transaction, List<TransactionItem> transactionItems, List<SaleProp> saleProps)
        {
            transaction.ExternalDocNo = GetLastExternalDocNo(transaction.TransactionType, transaction.TransactionSubType).ToString();
            transaction.Number = GetLastNumber();

            _transactionRepository.Insert(transaction);
            _transactionRepository.SaveChanges();

            foreach (var transactionItem in transactionItems)
            {
                transactionItem.transId = transaction.Id;
                // The detailsId the caller put on the item serves as a key into saleProps; once a
                // property is stored and removed, a second item carrying the same detailsId finds
                // nothing and ends with 0 unless its AccId is 43.
                var property = saleProps.Where(x => x.Id == transactionItem.detailsId).FirstOrDefault();

                if (property != null)
                {
                    // Resetting Id to 0 lets the database generate a fresh key; after SaveChanges
                    // property.Id holds that new key, which the item then points to. The stored
                    // property leaves the list, so its new key cannot match a later item.
                    property.Id = 0;
                    _salePropRepository.Insert(property);
                    _salePropRepository.SaveChanges();
                    saleProps.Remove(property);
                }

                // For AccId 43 the item points to a new on-account details record instead, even
                // when a sale property was stored for it above; every other item ends with the new
                // property key, or 0 when none matched.
                if (transactionItem.AccId == 43)
                {
                    transactionItem.detailsId = _onAccountDetailsService.Insert(true);
                }
                else
                {
                    transactionItem.detailsId = property != null ? property.Id : 0;
                }

                _transactionItemRepository.Insert(transactionItem);
                _transactionItemRepository.SaveChanges();
            }

            return transaction.Id;
        }

        /// <summary>
        /// Returns one person's headers of type Sale whose subtype is Purchase, Sale,
        /// PurchaseReturn or SaleReturn. The upper bound is ToDate plus one day, inclusive, so with
        /// ToDate at midnight every row on that day passes, as does one stamped exactly at the next
        /// midnight. BranchId 0, the default, drops the branch filter.
        /// </summary>
        public List<Transaction> GetTransactoins(int PersonId, DateTime FromDate, DateTime ToDate, int BranchId = 0)
        {
            return _transactionRepository.AsQueryable()
                .Where(x => 
                x.PersonId == PersonId && 
                x.Date >= FromDate && 
                x.Date <= ToDate.AddDays(1) && 
                x.TransactionType == (int)TransactionTypes.Sale && 
                (x.TransactionSubType == (int)TransactionSubTypes.Purchase || x.TransactionSubType == (int)TransactionSubTypes.Sale || x.TransactionSubType == (int)TransactionSubTypes.PurchaseReturn || x.TransactionSubType == (int)TransactionSubTypes.SaleReturn) &&
                (BranchId == 0 || x.BranchId == BranchId)).ToList();
        }


        /// <summary>
        /// These three load whole tables into memory with no filter.
        /// </summary>
        public List<Transaction> GetAllTransactions()
        {
            return _transactionRepository.GetAll().ToList();
        }
        public List<TransactionItem> GetAllTransactionItems()
        {
            return _transactionItemRepository.GetAll().ToList();
        }
        public List<SaleProp> GetAllSaleProps()
        {
            return _salePropRepository.GetAll().ToList();
        }



        #region Prefactor

        /// <summary>
        /// Pro-forma version of Insert: the document number and Number both come from the pro-forma
        /// table.
        /// </summary>
        public int InsertPre(PreTransaction transaction, List<PreTransactionItem> transactionItems, List<PreSaleProp> saleProps)
        {
            transaction.ExternalDocNo = GetPreLastExternalDocNo(transaction.TransactionType, transaction.TransactionSubType).ToString();
            transaction.Number = GetPreLastNumber();

            _preTransactionRepository.Insert(transaction);
            _preTransactionRepository.SaveChanges();

            foreach (var transactionItem in transactionItems)
            {
                transactionItem.transId = transaction.Id;
                var property = saleProps.Where(x => x.Id == transactionItem.detailsId).FirstOrDefault();

                if (property != null)
                {
                    property.Id = 0;
                    _preSalePropRepository.Insert(property);
                    _preSalePropRepository.SaveChanges();
                    saleProps.Remove(property);
                }

                // Unlike Insert there is no AccId 43 branch: every pro-forma item ends with the
                // key of its newly stored PreSaleProp or with 0, and the caller-supplied detailsId
                // is not kept.
                transactionItem.detailsId = property != null ? property.Id : 0;

                _preTransactionItemRepository.Insert(transactionItem);
                _preTransactionItemRepository.SaveChanges();
            }

            return transaction.Id;
        }

        /// <summary>
        /// Reads only pro-forma headers, so this sequence advances independently of
        /// GetLastExternalDocNo; "7" gives 8, and none or blank gives 1.
        /// </summary>
        public int GetPreLastExternalDocNo(int TransactionType, int TransactionSubType)
        {
            var result = _preTransactionRepository.AsQueryable()
                .Where(transaction => transaction.TransactionType == TransactionType && transaction.TransactionSubType == TransactionSubType)
                .OrderByDescending(x => x.Id)
                .FirstOrDefault()?.ExternalDocNo;

            if (string.IsNullOrWhiteSpace(result))
                return 1;

            return (Convert.ToInt32(result) + 1);
        }
        /// <summary>
        /// Next running number among pro-forma headers of any type but Other, by the same newest-Id
        /// rule as GetLastNumber.
        /// </summary>
        public int GetPreLastNumber()
        {
            var result = _preTransactionRepository.AsQueryable()
                .Where(transaction => transaction.TransactionType != (int)TransactionTypes.Other)
                .OrderByDescending(transaction => transaction.Id)
                .Select(transaction => transaction.Number)
                .FirstOrDefault();

            if (result <= 0)
                return 1;

            return result + 1;
        }
        public int GetPreLastDetailsId(int type, int detailsType)
        {
            var result = _preTransactionItemRepository.AsQueryable()
                .Where(transactionItem => transactionItem.Type == type && transactionItem.DetailsType == detailsType)
                .OrderByDescending(transactionItem => transactionItem.Id)
                .Select(transactionItem => transactionItem.detailsId)
                .FirstOrDefault();

            if (result <= 0)
                return 1;

            return result + 1;
        }
        public Transaction GetTransaction(int Id)
        {
            return _transactionRepository.GetById(Id);
        }
        public PreTransaction GetPreTransaction(int Id)
        {
            return _preTransactionRepository.GetById(Id);
        }
        /// <summary>
        /// Items match by transId only, with no ordering applied; an unknown id gives an empty
        /// list.
        /// </summary>
        public List<TransactionItem> GetItemsOfTransaction(int TransactionId)
        {
            return _transactionItemRepository.AsQueryable().Where(x => x.transId == TransactionId).ToList();
        }
        public List<PreTransactionItem> GetItemsOfPreTransaction(int PreTransactionId)
        {
            return _preTransactionItemRepository.AsQueryable().Where(x => x.transId == PreTransactionId).ToList();
        }


        /// <summary>
        /// Adds the Amount of each OnAccount item whose PersonId equals the header's PersonId:
        /// on-account items of 100 and 50 for that person plus 30 for someone else sum to 150. No
        /// items give 0; if the header lookup returns null while items exist, reading
        /// invoice.PersonId throws NullReferenceException.
        /// </summary>
        public decimal GetOnAccountSum(int IvoiceId)
        {
            var invoice = GetTransaction(IvoiceId);

            var transactionsItems = GetItemsOfTransaction(IvoiceId);


            decimal SumOnAccount = 0;
            foreach (var item in transactionsItems)
            {
                if (item.Type == (int)TransactionItemTypes.OnAccount && item.PersonId == invoice.PersonId)
                {
                    SumOnAccount += item.Amount;
                }
            }

            return SumOnAccount;
        }

        /// <summary>
        /// Same sum over a pro-forma header and its items, so the two kinds of record are never
        /// mixed.
        /// </summary>
        public decimal GetPreOnAccountSum(int IvoiceId)
        {
            var invoice = GetPreTransaction(IvoiceId);

            var transactionsItems = GetItemsOfPreTransaction(IvoiceId);


            decimal SumOnAccount = 0;
            foreach (var item in transactionsItems)
            {
                if (item.Type == (int)TransactionItemTypes.OnAccount && item.PersonId == invoice.PersonId)
                {
                    SumOnAccount += item.Amount;
                }
            }

            return SumOnAccount;
        }

        #endregion

        /// <summary>
        /// Two lookups, first the item by Id, then the sale property whose Id equals its detailsId;
        /// null comes back when either finds nothing.
        /// </summary>
        public SaleProp GetSalePropOfTransactionItem(int TransactionItemId)
        {
            var transactionitem = _transactionItemRepository.AsQueryable().Where(x => x.Id == TransactionItemId).FirstOrDefault();

            if (transactionitem == null)
                return null;

            return _salePropRepository.AsQueryable().Where(x => x.Id == transactionitem.detailsId).FirstOrDefault();
        }

        public PreSaleProp GetSalePropOfPreTransactionItem(int PreTransactionItemId)
        {
            var transactionitem = _preTransactionItemRepository.AsQueryable().Where(x => x.Id == PreTransactionItemId).FirstOrDefault();

            if (transactionitem == null)
                return null;

            return _preSalePropRepository.AsQueryable().Where(x => x.Id == transactionitem.detailsId).FirstOrDefault();
        }

    }
}
