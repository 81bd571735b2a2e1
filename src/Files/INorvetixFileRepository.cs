/*
 * The file repository: ABP's long-keyed repository with nothing added.
 */
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Face.Norvetix.Files
{
    public interface INorvetixFileRepository : IRepository<NorvetixFile, long>
    {
    }
}
