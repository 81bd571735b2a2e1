/*
 * Supplies an IncludeDetails extension for record queries that returns the query unchanged,
 * whatever the include flag.
 */
using System.Linq;

namespace Zalvotia.Ics.Face.Norvetix.Records
{
    public static class NorvetixRecordEfCoreQueryableExtensions
    {
        public static IQueryable<NorvetixRecord> IncludeDetails(this IQueryable<NorvetixRecord> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
