/*
 * Contract for fetching the single company treated as the default.
 */
using VelviMex.Core.Domian;

namespace VelviMex.Services.Companies
{
    public interface ICompanyService
    {
        Company GetDefaultCompany();
    }
}
