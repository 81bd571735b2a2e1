/*
 * Adds two lookups for terminal authorization rows over ABP's Guid-keyed repository. One finds a
 * row by terminal serial and person id; the other lists all rows for a person, which the person
 * change handler uses.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public class NorvetixDevCustRepository : EfCoreRepository<INorvetixDbContext, NorvetixDevCust, System.Guid>, INorvetixDevCustRepository
    {
        public NorvetixDevCustRepository(IDbContextProvider<INorvetixDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        public async Task<NorvetixDevCust> GetAsync(string devSn, long custId)
        {
            var query = await GetQueryableAsync();

            // Returns null when no row matches; if several match, the row returned is unspecified
            // because there is no ordering.
            return query.FirstOrDefault(x => x.DevSn == devSn
            && x.CustId == custId);
        }

        public async Task<List<NorvetixDevCust>> GetListByCustIdAsync(long custId)
        {
            var query = await GetQueryableAsync();

            // Runs synchronously, and an unknown person gives an empty list, not null.
            return query.Where(x => x.CustId == custId)
                .ToList();
        }
    }
}
