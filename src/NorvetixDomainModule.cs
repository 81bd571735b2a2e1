/*
 * The module of the domain types that the Entity Framework Core module depends on; it configures
 * nothing of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Face.Norvetix
{
    public class NorvetixDomainModule : AbpModule
    {
    }
}
