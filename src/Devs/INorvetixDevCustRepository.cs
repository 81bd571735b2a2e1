/*
 * The terminal authorization repository: ABP's Guid-keyed repository plus look-ups by terminal
 * serial and person id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public interface INorvetixDevCustRepository : IRepository<NorvetixDevCust, Guid>
    {
        Task<NorvetixDevCust> GetAsync(string devSn, long custId);

        Task<List<NorvetixDevCust>> GetListByCustIdAsync(long custId);
    }
}
