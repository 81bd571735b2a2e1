/*
 * Stand-in for ABP's EF Core modeling helpers, which NuGet does not serve here: written from this
 * repository's callers, not from ABP.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public class AbpModelBuilderConfigurationOptions
    {
        public string TablePrefix { get; set; }

        public string Schema { get; set; }

        public AbpModelBuilderConfigurationOptions(string tablePrefix = "", string schema = null)
        {
            TablePrefix = tablePrefix;
            Schema = schema;
        }
    }

    public static class AbpEntityTypeBuilderExtensions
    {
        /// <summary>
        /// ABP's conventions map its own base properties (audit, soft-delete, concurrency and
        /// extra-property fields); these entities have none of them, so there is nothing to map.
        /// </summary>
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
        }
    }
}
