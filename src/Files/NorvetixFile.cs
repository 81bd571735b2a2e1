/*
 * A stored file, keyed by a long.
 */
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Face.Norvetix.Files
{
    public class NorvetixFile : Entity<long>
    {
    }
}
