/*
 * Supplies an IncludeDetails extension for terminal queries that returns the query unchanged.
 */
using System.Linq;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public static class NorvetixDevEfCoreQueryableExtensions
    {
        public static IQueryable<NorvetixDev> IncludeDetails(this IQueryable<NorvetixDev> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
