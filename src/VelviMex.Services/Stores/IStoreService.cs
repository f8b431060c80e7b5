/*
 * Contract returning every store, each held as an Account record.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.Stores
{
    public interface IStoreService
    {
        List<Account> GetAllStores();
    }
}
