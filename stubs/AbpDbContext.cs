/*
 * Stand-in for ABP's EF Core context types, which NuGet does not serve here: written from this
 * repository's callers, not from ABP. After each save the context publishes an
 * EntityChangedEventData for every entity that the save added, modified or deleted, to the local
 * event handlers of the DI scope that made the context.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Hands out the context of the current DI scope.
    /// </summary>
    public interface IDbContextProvider<TDbContext>
    {
        Task<TDbContext> GetDbContextAsync();
    }

    public abstract class AbpDbContext<TDbContext> : DbContext, IEfCoreDbContext
        where TDbContext : DbContext
    {
        /// <summary>
        /// The DI scope that made this context, set by AddAbpDbContext.
        /// </summary>
        public IServiceProvider ServiceProvider { get; set; }

        protected AbpDbContext(DbContextOptions<TDbContext> options)
            : base(options)
        {
        }

        public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            var changedEntities = ChangeTracker.Entries()
                .Where(x => x.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
                .Select(x => x.Entity)
                .ToList();

            var result = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);

            foreach (var entity in changedEntities)
            {
                var eventType = typeof(EntityChangedEventData<>).MakeGenericType(entity.GetType());
                var handlerType = typeof(ILocalEventHandler<>).MakeGenericType(eventType);
                var eventData = Activator.CreateInstance(eventType, entity);
                foreach (var handler in ServiceProvider.GetServices(handlerType))
                {
                    await (Task)handlerType.GetMethod("HandleEventAsync").Invoke(handler, new[] { eventData });
                }
            }

            return result;
        }
    }
}
