/*
 * Contract for invoices kept as two parallel record sets. One is Transaction, TransactionItem and
 * SaleProp; the other is the Pre-prefixed mirror of PreTransaction, PreTransactionItem and
 * PreSaleProp. Each set has its own insert taking the header, items and sale props. Each also
 * offers lookups of the last external document number by type and subtype, the last number, the
 * last details id, and an on-account sum per invoice.
 */
using VelviMex.Core.Domian;
using System;
using System.Collections.Generic;

namespace VelviMex.Services.Invoices
{
    public interface IInvoiceService
    {
        /// <summary>
        /// BranchId is optional and defaults to 0 when callers leave it out.
        /// </summary>
        List<Transaction> GetTransactoins(int PersonId, DateTime FromDate, DateTime ToDate, int BranchId=0);
        List<Transaction> GetAllTransactions();
        Transaction GetTransaction(int Id);
        PreTransaction GetPreTransaction(int Id);
        List<TransactionItem> GetAllTransactionItems();
        List<TransactionItem> GetItemsOfTransaction(int TransactionId);
        List<PreTransactionItem> GetItemsOfPreTransaction(int PreTransactionId);
        List<SaleProp> GetAllSaleProps();
        Int32 Insert(Transaction transaction, List<TransactionItem> transactionItems, List<SaleProp> saleProps);
        int GetLastExternalDocNo(Int32 TransactionType, Int32 TransactionSubType);
        int GetLastNumber();
        int GetLastDetailsId(int type, int detailsType);
        SaleProp GetSalePropOfTransactionItem(int TransactionItemId);
        PreSaleProp GetSalePropOfPreTransactionItem(int PreTransactionItemId);
        Int32 InsertPre(PreTransaction transaction, List<PreTransactionItem> transactionItems, List<PreSaleProp> saleProps);
        int GetPreLastExternalDocNo(Int32 TransactionType, Int32 TransactionSubType);
        int GetPreLastNumber();
        int GetPreLastDetailsId(int type, int detailsType);
        decimal GetOnAccountSum(int IvoiceId);
        decimal GetPreOnAccountSum(int IvoiceId);
    }
}
