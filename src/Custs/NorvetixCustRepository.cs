/*
 * Adds a lookup by device-sync id to the generic ABP repository for customers keyed by long.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.Custs;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Custs
{
    public class NorvetixCustRepository : EfCoreRepository<INorvetixDbContext, NorvetixCust, long>, INorvetixCustRepository
    {
        public NorvetixCustRepository(IDbContextProvider<INorvetixDbContext> dbContextProvider) : base(dbContextProvider)
        {

        }

        public async Task<NorvetixCust> GetByAsyncIdAsync(string asyncId)
        {
            var query = await GetQueryableAsync();
            // Returns null when nothing matches, and with no ordering, duplicate ids yield an
            // arbitrary row; the query runs synchronously inside the async method.
            return query.FirstOrDefault(x => x.AsyncId == asyncId);
        }
    }
}
