/*
 * Supplies an IncludeDetails extension for person queries that returns the query unchanged.
 */
using System.Linq;

namespace Zalvotia.Ics.Face.Norvetix.Custs
{
    public static class NorvetixCustEfCoreQueryableExtensions
    {
        public static IQueryable<NorvetixCust> IncludeDetails(this IQueryable<NorvetixCust> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
