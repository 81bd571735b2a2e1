/*
 * Gives file entities, keyed by a long id, an Entity Framework Core repository whose operations
 * all come from the ABP base class, with nothing added.
 */
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Files
{
    public class NorvetixFileRepository : EfCoreRepository<INorvetixDbContext, NorvetixFile, long>, INorvetixFileRepository
    {
        public NorvetixFileRepository(IDbContextProvider<INorvetixDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }
    }
}
