/*
 * Stand-in for ABP's EF Core repository base class, which NuGet does not serve here: written from
 * this repository's callers, not from ABP. There is no unit of work, so every write saves at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Domain.Entities;
using Volo.Abp.EntityFrameworkCore;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    /// <summary>
    /// Wraps the scope's context for one entity type: inserts and updates go through the entity's
    /// set, and the repository enumerates and queries as that set, which it gets by blocking on the
    /// async provider.
    /// </summary>
    public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : Entity<TKey>
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        public EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        protected Task<TDbContext> GetDbContextAsync()
        {
            return _dbContextProvider.GetDbContextAsync();
        }

        public async Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            return (await GetDbContextAsync()).Set<TEntity>();
        }

        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            var dbContext = await GetDbContextAsync();
            dbContext.Set<TEntity>().Add(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task<TEntity> UpdateAsync(TEntity entity)
        {
            var dbContext = await GetDbContextAsync();
            dbContext.Set<TEntity>().Update(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task UpdateManyAsync(IEnumerable<TEntity> entities)
        {
            var dbContext = await GetDbContextAsync();
            dbContext.Set<TEntity>().UpdateRange(entities);
            await dbContext.SaveChangesAsync();
        }

        private IQueryable<TEntity> Queryable => GetQueryableAsync().GetAwaiter().GetResult();

        public Type ElementType => Queryable.ElementType;

        public Expression Expression => Queryable.Expression;

        public IQueryProvider Provider => Queryable.Provider;

        public IEnumerator<TEntity> GetEnumerator()
        {
            return Queryable.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
