/*
 * Generic access to one entity table; in Repository, inserts, updates and deletes take effect only
 * when SaveChanges is called.
 */
namespace VelviMex.Data.Repositories
{
    public interface IRepository<T> where T : class
    {
        T GetById(object id);
        IEnumerable<T> GetAll();
        IQueryable<T> AsQueryable();
        void Insert(T entity);
        void Insert(IEnumerable<T> entities);
        void Update(T entity);
        void Delete(T entity);
        void Delete(IEnumerable<T> entities);
        void SaveChanges();
    }
}
