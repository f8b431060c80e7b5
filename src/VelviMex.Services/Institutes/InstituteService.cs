/*
 * Manages institute records scoped by application id, with a second repository used only to read a
 * version number. Lookups by system name compare lowercased, trimmed text on both sides, while
 * ExistMessage compares title, system name and connection string exactly. Delete finds its target
 * through GetBySystemName, so it shares that case-insensitive match and returns without change
 * when no row is found. Each write calls SaveChanges right after the repository call.
 */
using System.Collections.Generic;
using System.Linq;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.Institutes
{
    public class InstituteService : IInstituteService
    {
        private readonly IRepository<Institute> _instituteRepository;
        private readonly IRepository<NSSystem> _nSSystemRepository;

        public InstituteService(IRepository<Institute> instituteRepository, IRepository<NSSystem> nSSystemRepository)
        {
            _instituteRepository = instituteRepository;
            _nSSystemRepository = nSSystemRepository;
        }

        public IList<Institute> GetAll()
        {
            return _instituteRepository.GetAll().ToList();
        }

        public IList<Institute> GetAllByApplication(int applicationId)
        {
            return _instituteRepository.AsQueryable().Where(x => x.ApplicationId == applicationId).ToList();
        }

        public Institute GetBySystemName(int applicationId, string systemName)
        {
            return _instituteRepository.AsQueryable()
                .Where(x => x.ApplicationId == applicationId && x.SystemName.ToLower().Trim() == systemName.ToLower().Trim()).FirstOrDefault();

        }

        /// <summary>
        /// Checks run in a fixed order (title, then system name, then connection string) within the
        /// same application, and the first duplicate found returns its message; null means none of
        /// the three values is already taken.
        /// </summary>
        public string ExistMessage(Institute institute)
        {
            if (_instituteRepository.AsQueryable().Where(x => x.ApplicationId == institute.ApplicationId && x.Title == institute.Title).Any())
                return "عنوان تکراری می باشد";

            if (_instituteRepository.AsQueryable().Where(x => x.ApplicationId == institute.ApplicationId && x.SystemName == institute.SystemName).Any())
                return "نام دیتابیس تکراری می باشد";

            if (_instituteRepository.AsQueryable().Where(x => x.ApplicationId == institute.ApplicationId && x.ConnectionString == institute.ConnectionString).Any())
                return "رشته اتصال تکراری می باشد";

            return null;
        }

        public int Insert(Institute institute)
        {
            _instituteRepository.Insert(institute);
            _instituteRepository.SaveChanges();
            return institute.Id;

        }

        public void Update(Institute institute)
        {
            _instituteRepository.Update(institute);
            _instituteRepository.SaveChanges();

        }

        public void Delete(int applicationId, string systemName)
        {
            var item = GetBySystemName(applicationId, systemName);

            if (item == null)
                return;

            _instituteRepository.Delete(item);
            _instituteRepository.SaveChanges();

        }

        public int NsSystem()
        {
            // Reads the whole table and returns the Version of the first row in the order the
            // store yields; an empty table makes the [0] index throw ArgumentOutOfRangeException.
            return _nSSystemRepository.GetAll().ToList()[0].Version;
        }
    }
}
