/*
 * Carries the table prefix and schema used to map this module's entities. An empty prefix and a
 * null schema are the defaults, and both go straight to ABP's base options.
 */
using JetBrains.Annotations;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore
{
    public class NorvetixModelBuilderConfigurationOptions : AbpModelBuilderConfigurationOptions
    {
        public NorvetixModelBuilderConfigurationOptions(
            [NotNull] string tablePrefix = "",
            [CanBeNull] string schema = null)
            : base(
                tablePrefix,
                schema)
        {

        }
    }
}
