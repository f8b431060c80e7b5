/*
 * Returns the first Company row the query yields, with no ordering applied, or null when no
 * company exists.
 */
using System.Linq;
using VelviMex.Data.Repositories;
using VelviMex.Core.Domian;

namespace VelviMex.Services.Companies
{
    public class CompanyService : ICompanyService
    {
         private readonly IRepository<Company> _companyRepository;

         public CompanyService(IRepository<Company> companyRepository)
        {
            this._companyRepository = companyRepository;
        }

        public Company GetDefaultCompany()
        {
            return (from x in _companyRepository.AsQueryable() select x).FirstOrDefault();
        }
    }
}
