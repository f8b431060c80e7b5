/*
 * Lists store accounts, meaning accounts with parent id 94 and the Store account type, read from
 * the account repository in one filtered query.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using VelviMex.Core.Enums;

namespace VelviMex.Services.Stores
{
    public class StoreService: IStoreService
    {
        private readonly IRepository<Account> _accountRepository;

        public StoreService(IRepository<Account> accountRepository)
        {
            _accountRepository = accountRepository;
        }

        public List<Account> GetAllStores()
        {
            return _accountRepository.AsQueryable()
                .Where(x => x.ParentId == 94 && x.AccAccountType == (int)AccAccountTypes.Store).ToList();
        }

    }
}
