/*
 * Adds terminal lookups over ABP's string-keyed repository. One finds a terminal by serial number;
 * the other returns every terminal whose serial is in a given array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public class NorvetixDevRepository : EfCoreRepository<INorvetixDbContext, NorvetixDev, string>, INorvetixDevRepository
    {
        public NorvetixDevRepository(IDbContextProvider<INorvetixDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }

        public async Task<NorvetixDev> GetByDevSnAsync(string devSn)
        {
            var query = await GetQueryableAsync();

            // Returns null when no terminal has this serial.
            return query.FirstOrDefault(x => x.DevSn == devSn);
        }

        public async Task<List<NorvetixDev>> GetListAsync(string[] devSns)
        {
            // A null or empty array returns null, not an empty list, so callers must check for
            // null, as the person handler does.
            if (devSns == null || devSns.Length < 1)
                return null;


            var query = await GetQueryableAsync();

            // Contains becomes an IN filter; serials with no matching terminal are simply absent
            // from the result.
            return query.Where(x => devSns.Contains(x.DevSn))
                .ToList();
        }
    }
}
