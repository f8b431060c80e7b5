/*
 * Entity Framework context whose model is built by reflection: each class in Transaction's
 * namespace, in the assembly holding BaseEntity, is registered as an entity, so adding a class
 * there adds a table to the model. The connection string named DefaultConnection is read each time
 * the context is configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using VelviMex.Core;
using VelviMex.Core.Domian;

namespace VelviMex.Data.DataBaseContext
{
    /// <summary>
    /// The accounting database: every Domian class is a table named "db" + its name, but for the
    /// tables the given SQL names otherwise.
    /// </summary>
    public class VelviMexContext : DbContext
    {
        /// <summary>
        /// Read with GetValueOrDefault in OnModelCreating, so a type missing here falls back to
        /// "db" + its class name; Transaction maps to dbTransactions here instead of dbTransaction.
        /// </summary>
        private static readonly Dictionary<Type, string> TableNames = new()
        {
            { typeof(Transaction), "dbTransactions" },
            { typeof(TransactionItem), "dbTransactionItems" },
        };

        private readonly IConfiguration _configuration;

        public VelviMexContext(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlServer(_configuration.GetConnectionString("DefaultConnection"));
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Every class in that namespace becomes an entity, whether or not it derives from
            // BaseEntity.
            var entityTypes = typeof(BaseEntity).Assembly.GetTypes()
                .Where(x => x.IsClass && x.Namespace == typeof(Transaction).Namespace);
            foreach (var entityType in entityTypes)
                modelBuilder.Entity(entityType).ToTable(TableNames.GetValueOrDefault(entityType, "db" + entityType.Name));

            // These values are never generated by the database, so each must be set in code before
            // its row is inserted.
            modelBuilder.Entity<User>().Property(x => x.PersonId).ValueGeneratedNever();
            modelBuilder.Entity<CustomerInRole>().Property(x => x.PersonId).ValueGeneratedNever();
            modelBuilder.Entity<Driver>().Property(x => x.IdTransaction).ValueGeneratedNever();
            modelBuilder.Entity<NSSystem>().Property(x => x.Version).ValueGeneratedNever();
        }
    }
}
