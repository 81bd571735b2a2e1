/*
 * Stand-in for the parts of ABP's Data, Ddd.Domain and EventBus packages that this module uses,
 * which NuGet does not serve here: written from this repository's callers, not from ABP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.Data
{
    /// <summary>
    /// Names the connection string that AddAbpDbContext gives the context.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class ConnectionStringNameAttribute : Attribute
    {
        public string Name { get; }

        public ConnectionStringNameAttribute(string name)
        {
            Name = name;
        }
    }
}

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public virtual TKey Id { get; set; }
    }
}

namespace Volo.Abp.Domain.Entities.Events
{
    /// <summary>
    /// Published by AbpDbContext for each entity that a save added, modified or deleted.
    /// </summary>
    public class EntityChangedEventData<TEntity>
    {
        public TEntity Entity { get; }

        public EntityChangedEventData(TEntity entity)
        {
            Entity = entity;
        }
    }
}

namespace Volo.Abp.EventBus
{
    public interface ILocalEventHandler<in TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }
}

namespace Volo.Abp.Domain.Repositories
{
    /// <summary>
    /// A repository is itself a query over its entities; each write is saved at once.
    /// </summary>
    public interface IRepository<TEntity, TKey> : IQueryable<TEntity>
        where TEntity : Entity<TKey>
    {
        Task<TEntity> InsertAsync(TEntity entity);

        Task<TEntity> UpdateAsync(TEntity entity);

        Task UpdateManyAsync(IEnumerable<TEntity> entities);
    }
}
