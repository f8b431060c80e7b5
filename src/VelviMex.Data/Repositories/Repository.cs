/*
 * Each instance keeps one VelviMexContext for its whole life, so entities read through it stay
 * tracked and later edits to them are saved by SaveChanges; two repositories share neither changes
 * nor a transaction.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using VelviMex.Data.DataBaseContext;

namespace VelviMex.Data.Repositories
{
    /// <summary>
    /// Reads and writes one table through its own VelviMexContext; changes are stored by SaveChanges.
    /// </summary>
    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly VelviMexContext _context;

        public Repository(IConfiguration configuration)
        {
            _context = new VelviMexContext(configuration);
        }

        public T GetById(object id)
        {
            // Find returns an entity this context already tracks without a query, else looks it up
            // by key, giving null when none exists.
            return _context.Set<T>().Find(id);
        }

        public IEnumerable<T> GetAll()
        {
            return _context.Set<T>().ToList();
        }

        public IQueryable<T> AsQueryable()
        {
            return _context.Set<T>().AsQueryable();
        }

        public void Insert(T entity)
        {
            _context.Set<T>().Add(entity);
        }

        public void Insert(IEnumerable<T> entities)
        {
            _context.Set<T>().AddRange(entities);
        }

        public void Update(T entity)
        {
            // Update marks the whole entity modified, so every column is written on save.
            _context.Set<T>().Update(entity);
        }

        public void Delete(T entity)
        {
            _context.Set<T>().Remove(entity);
        }

        public void Delete(IEnumerable<T> entities)
        {
            _context.Set<T>().RemoveRange(entities);
        }

        public void SaveChanges()
        {
            _context.SaveChanges();
        }
    }
}
