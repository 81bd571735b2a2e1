/*
 * Gives record entities, keyed by Guid, an Entity Framework Core repository that adds no queries
 * of its own and takes every operation from the ABP base class.
 */
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Records
{
    public class NorvetixRecordRepository : EfCoreRepository<INorvetixDbContext, NorvetixRecord, System.Guid>, INorvetixRecordRepository
    {
        public NorvetixRecordRepository(IDbContextProvider<INorvetixDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }
    }
}
