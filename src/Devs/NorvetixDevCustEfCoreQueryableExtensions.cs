/*
 * Supplies an IncludeDetails extension for terminal authorization queries that returns the query
 * unchanged.
 */
using System.Linq;

namespace Zalvotia.Ics.Face.Norvetix.Devs
{
    public static class NorvetixDevCustEfCoreQueryableExtensions
    {
        public static IQueryable<NorvetixDevCust> IncludeDetails(this IQueryable<NorvetixDevCust> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
