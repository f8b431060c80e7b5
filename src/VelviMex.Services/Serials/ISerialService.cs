/*
 * Contract for a transaction's serials, as a Serial list or as a single string.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.Serials
{
    public interface ISerialService
    {
        List<Serial> GetSerialsByTransaction(int TransactionId);
        string GetSerialsStringByTransaction(int TransactionId);
    }
}
