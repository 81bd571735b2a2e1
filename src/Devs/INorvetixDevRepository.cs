/*
 * The terminal repository: ABP's string-keyed repository plus look-ups by serial number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public interface INorvetixDevRepository : IRepository<NorvetixDev, string>
    {
        Task<NorvetixDev> GetByDevSnAsync(string devSn);

        Task<List<NorvetixDev>> GetListAsync(string[] devSns);
    }
}
