/*
 * Contract with two Insert overloads, one taking an OnAccountDetail and one a Boolean.
 */
using VelviMex.Core.Domian;
using System;

namespace VelviMex.Services.OnAccountDetails
{
    public interface IOnAccountDetailsService
    {
        int Insert(OnAccountDetail onAccountDetail);
        Int32 Insert(bool TheSamePerson);
    }
}
