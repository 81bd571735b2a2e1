/*
 * The person repository: ABP's long-keyed repository plus a look-up by device-sync id.
 */
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Face.Norvetix.Custs
{
    public interface INorvetixCustRepository : IRepository<NorvetixCust, long>
    {
        Task<NorvetixCust> GetByAsyncIdAsync(string asyncId);
    }
}
