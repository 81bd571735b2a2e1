/*
 * Keeps terminal data in step with a person after any change event for that person. The person's
 * name, sex, card number and face id are copied onto each of their terminal authorization rows,
 * each row's version is raised, and the rows are saved in one batch. The distinct terminal serials
 * of those rows then pick the terminals to refresh. Each terminal's person version is raised, its
 * counts are reset from its authorization rows and its update time is stamped. With no rows, the
 * terminal lookup returns null and that step is skipped.
 */
using Zalvotia.Ics.Face.Norvetix.Custs;
using Zalvotia.Ics.Face.Norvetix.Devs;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;

namespace Zalvotia.Ics.Face.Norvetix.LocalEventHandlers
{
    /// <summary>
    /// 人员信息变更处理器
    /// </summary>
    public class NorvetixCustHandler : ILocalEventHandler<EntityChangedEventData<NorvetixCust>>, ITransientDependency
    {
        private readonly INorvetixDevCustRepository _norvetixDevCustRepository;
        private readonly INorvetixDevRepository _norvetixDevRepository;

        public NorvetixCustHandler(INorvetixDevCustRepository norvetixDevCustRepository
                              , INorvetixDevRepository norvetixDevRepository)
        {
            _norvetixDevCustRepository = norvetixDevCustRepository;
            _norvetixDevRepository = norvetixDevRepository;
        }

        public async Task HandleEventAsync(EntityChangedEventData<NorvetixCust> eventData)
        {
            #region 处理【设备授权人员表】
            var devCustList = await _norvetixDevCustRepository.GetListByCustIdAsync(eventData.Entity.Id);
            foreach (var devCust in devCustList)
            {
                devCust.CustName = eventData.Entity.CustName;
                devCust.CustSex = eventData.Entity.CustSex;
                devCust.CardNo = eventData.Entity.CardNo;
                devCust.FaceId = eventData.Entity.FaceId;

                // Raised on every event, even when none of the copied fields changed, so 3 becomes
                // 4.
                devCust.Ver += 1;
            }

            await _norvetixDevCustRepository.UpdateManyAsync(devCustList);
            #endregion

            #region 处理【设备表】的CustVer字段(如果涉及)
            // Two rows on terminal A give A once, so each terminal is bumped only once per event.
            var devSns = devCustList.GroupBy(x => x.DevSn).Select(item => item.Key).ToArray();
            var devList = await _norvetixDevRepository.GetListAsync(devSns);

            if (devList != null && devList.Count > 0)
            {
                foreach (var dev in devList)
                {
                    dev.CustVer += 1;

                    // Counts every row for the terminal, not only this person's, with one
                    // synchronous query per terminal; the same count fills both CustCount and
                    // FaceCount.
                    var count = _norvetixDevCustRepository.Where(x => x.DevSn == dev.DevSn).Count();

                    dev.CustLastUpdateTime = System.DateTime.Now;
                    dev.CustCount = count;
                    dev.FaceCount = count;
                }

                await _norvetixDevRepository.UpdateManyAsync(devList);
            }
            #endregion
        }
    }
}
