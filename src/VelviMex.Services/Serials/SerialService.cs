/*
 * Reads the serial records linked to one transaction, either as a list or as a single
 * comma-separated string. The string form reuses the list query and then trims the trailing
 * separator.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace VelviMex.Services.Serials
{
    public class SerialService: ISerialService
    {
        private readonly IRepository<Serial> _serialRepository;


        public SerialService(IRepository<Serial> serialRepository)
        {
            _serialRepository = serialRepository;

        }

    
        public List<Serial> GetSerialsByTransaction(int TransactionId)
        {
            return _serialRepository.AsQueryable().Where(x=>x.TransactionId == TransactionId).ToList();
        }

        public string GetSerialsStringByTransaction(int TransactionId)
        {
            var serials= GetSerialsByTransaction(TransactionId);

            if (serials == null || !serials.Any())
            {
                return string.Empty;
            }

             // A comma follows every serial number, so serials A and B fold to "A,B," and dropping
             // the last character gives "A,B".
             string  strSerials= serials.Aggregate("", (current, item) => current + item.SerialNo + ",");

             return strSerials.Substring(0, strSerials.Length - 1);



        }
    }
}
