/*
 * Supplies an IncludeDetails extension for file queries that returns the query as is and ignores
 * the include flag.
 */
using System.Linq;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Files
{
    public static class NorvetixFileEfCoreQueryableExtensions
    {
        public static IQueryable<NorvetixFile> IncludeDetails(this IQueryable<NorvetixFile> queryable, bool include = true)
        {
            return queryable;
        }
    }
}
