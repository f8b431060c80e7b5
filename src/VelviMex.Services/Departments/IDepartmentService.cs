/*
 * Contract for listing all departments and fetching one department by its id.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.Departments
{
    public interface IDepartmentService
    {
        List<Department> GetAllDepartments();
        Department Get(int Id);
    }
}
