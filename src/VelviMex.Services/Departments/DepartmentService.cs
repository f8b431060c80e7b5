/*
 * Reads departments through the injected repository: Get returns the first one whose id equals the
 * argument, or null when none matches, and GetAllDepartments copies every row into a new list.
 */
using System.Collections.Generic;
using System.Linq;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.Departments
{
    public class DepartmentService : IDepartmentService
    {
        private readonly IRepository<Department> _departmentRepository;

        public DepartmentService(IRepository<Department> departmentRepository)
        {
            _departmentRepository = departmentRepository;
        }

        public Department Get(int Id)
        {
            return _departmentRepository.AsQueryable().Where(x => x.id == Id).FirstOrDefault();

        }

        public List<Department> GetAllDepartments()
        {
            return _departmentRepository.GetAll().ToList();

        }
    }
}
