/*
 * Creates OnAccountDetail rows through one generic repository and returns the new row's id. The
 * flag-only Insert builds a record with zero batch, payment and delay values and a fixed early due
 * date, then passes it to the entity Insert, which saves it at once.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.OnAccountDetails
{
    public class OnAccountDetailsService : IOnAccountDetailsService
    {
        #region Fields
        private readonly IRepository<OnAccountDetail> _onAccountDetailRepository;
        #endregion Fields

        #region Ctor
        public OnAccountDetailsService(IRepository<OnAccountDetail> onAccountDetailRepository)
        {
            _onAccountDetailRepository = onAccountDetailRepository;
        }
        #endregion

        #region Methods
        #region CRUD

        public int Insert(bool TheSamePerson)
        {
            OnAccountDetail onAccountDetail = new()
            {
                BatchNo = 0,
                DueDate = new DateTime(1900, 1, 1),
                PaymentNo = 0,
                TheSamePerson = TheSamePerson,
                DelayPercent = 0
            };
            return Insert(onAccountDetail);
        }

        public int Insert(OnAccountDetail onAccountDetail)
        {
            _onAccountDetailRepository.Insert(onAccountDetail);
            _onAccountDetailRepository.SaveChanges();
            // The id is read only after SaveChanges has run, so any key set during the save is
            // what the caller gets back.
            return onAccountDetail.id;
        }
        #endregion CRUD
        #endregion Methods
    }
}
