/*
 * Reads and creates ledger accounts kept in one Account repository, filtering on the DataType and
 * AccAccountType columns, which hold enum values stored as ints. CreateIncomeExpense ties the
 * other methods together. It fetches the income/expense Group account, asks IncreamentNumber for
 * the next zero-padded number among existing EarnedFee income/expense accounts, and inserts a
 * child under that group. Create only calls Insert, while CreateIncomeExpense and
 * EditNameAndComment also call SaveChanges themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelviMex.Data.Repositories;
using VelviMex.Core.Domian;
using VelviMex.Core.Enums;

namespace VelviMex.Services.Accounts
{
    public interface IAccountService
    {
        Account Get(int Id);
        List<Account> Get(AccountDataTypes dataType, AccAccountTypes accAccountTypes);
        int GetSpecialAccountId(AccountDataTypes dataType);
        List<Account> GetAllIncomeExpense();
        void CreateIncomeExpense(string name, string comment);
        void EditNameAndComment(int Id, string name, string comment);
        void Create(Account account);
        string IncreamentNumber(int length, AccountDataTypes dataType, AccAccountTypes accAccountTypes);
    }

    public class AccountService : IAccountService
    {
        private readonly IRepository<Account> _accountRepository;

        public AccountService(IRepository<Account> accountRepository)
        {
            this._accountRepository = accountRepository;
        }


        public Account Get(int Id)
        {
            // Returns null when no account has that id, because of FirstOrDefault.
            return (from x in _accountRepository.AsQueryable() where x.id == Id select x).FirstOrDefault();
        }

        public List<Account> Get(AccountDataTypes dataType, AccAccountTypes accAccountTypes)
        {
            // Both conditions must match; the enum arguments are cast to int to compare with the
            // stored columns.
            return (from x in _accountRepository.AsQueryable()
                    where x.DataType == (int)dataType &&
                          x.AccAccountType == (int)accAccountTypes
                    select x
                              ).ToList();
        }

        public List<Account> GetAllIncomeExpense()
        {
            // Group rows are excluded, so only the leaf income/expense accounts come back, not
            // their parent group.
            return (from x in _accountRepository.AsQueryable() where x.AccAccountType == (int)AccAccountTypes.IncomeExpense && x.DataType != (int)AccountDataTypes.Group select x).ToList();     
        }

        public int GetSpecialAccountId(AccountDataTypes dataType)
        {
            // Takes the first account of that data type, so this expects one such account per
            // special type; 0 is returned when none exists.
            var account = (from x in _accountRepository.AsQueryable() where x.DataType == (int)dataType select x).FirstOrDefault();
            if (account == null)
                return 0;
            else
                return account.id;
        }

        public void Create(Account account)
        {
            _accountRepository.Insert(account);
        }

        public String IncreamentNumber(int length, AccountDataTypes dataType, AccAccountTypes accAccountTypes)
        {
            // Sorting by length first and then by text descending puts the numerically largest
            // digit string first: "100" beats "99" on length, and equal-length digit strings sort
            // like numbers. First throws when no account matches both types.
            var temps = (from x in _accountRepository.AsQueryable()
                         where x.DataType == (int)dataType &&
                               x.AccAccountType == (int)accAccountTypes
                         orderby x.number.Length descending, x.number descending
                         select x
                              ).First();

            // Convert.ToInt64 throws if the stored number contains non-digit characters. Example:
            // top number "0042" gives 43, which becomes "43" and is padded to length 4 as "0043".
            Int64 i = Convert.ToInt64(temps.number);
            i++;
            string newString = i.ToString();
            // A result already at or over the requested length is returned unpadded, so "9999"
            // with length 4 becomes "10000".
            if (newString.Length >= length) return newString;
            Int32 addLen = length - newString.Length;
            for (int j = 0; j < addLen; j++)
                newString = "0" + newString;

            return newString;
        }

        public void CreateIncomeExpense(string name, string comment)
        {
            // First throws if no income/expense Group account exists. The group's number becomes
            // the child's NumberPre, and its membersCodeLen sets the width of the child's number.
            var parent = Get(AccountDataTypes.Group, AccAccountTypes.IncomeExpense).First();
            // The new row is an EarnedFee income/expense account with positive-only balance and
            // warning enforcement. Its number comes from IncreamentNumber, so at least one
            // EarnedFee income/expense account must already exist.
            _accountRepository.Insert(new Account()
            {
                id = 0,
                Name = name,
                NickName = name,
                Comment = comment,
                isDefault = false,
                DataType = (int)AccountDataTypes.EarnedFee,
                TypeId = 0,
                NumberPre = parent.number,
                number = IncreamentNumber(parent.membersCodeLen, AccountDataTypes.EarnedFee, AccAccountTypes.IncomeExpense),
                ParentId = parent.id,
                prop1 = "",
                prop2 = "",
                prop3 = "",
                prop4 = "",
                prop5 = "",
                SerializedProps = "",
                membersCodeLen = 0,
                BalanceType = (int)BalanceTypes.PositiveOnly,
                BalanceEnforcement = (int)BalanceEnforcementTypes.Warning,
                AccAccountType = (int)AccAccountTypes.IncomeExpense,
                accBalanceSheetType = (int)AccountBalanceSheetType.General
            });
            // Commits the insert in the same call, unlike Create.
            _accountRepository.SaveChanges();
        }

        public void EditNameAndComment(int Id, string name, string comment)
        {
            var account=_accountRepository.GetById(Id);
            // An unknown id returns silently with nothing changed or saved.
            if (account == null)
                return;

            account.Name = name;
            // NickName is kept equal to Name, matching how CreateIncomeExpense fills both.
            account.NickName = name;
            account.Comment = comment;
            _accountRepository.Update(account);
            _accountRepository.SaveChanges();
        }
    }
}
