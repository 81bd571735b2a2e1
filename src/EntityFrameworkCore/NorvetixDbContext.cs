/*
 * Defines the module's Entity Framework Core context, with sets for terminals, people, terminal
 * authorizations, files and records. The module's table mapping is applied when the model is
 * built.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.Devs;
using Zalvotia.Ics.Face.Norvetix.Custs;

namespace Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore
{
    /// <summary>
    /// The context reads the connection string named Norvetix, and ABP falls back to the default
    /// string when none by that name is configured.
    /// </summary>
    [ConnectionStringName("Norvetix")]
    public class NorvetixDbContext : AbpDbContext<NorvetixDbContext>, INorvetixDbContext
    {
        #region 自动生成的实体属性
        //bof DB entity @Volo.Abp.Cli.ProjectModification.EfCoreMigrationsOfModuleStep


        public DbSet<NorvetixDev> NorvetixDevs { get; set; }
        public DbSet<NorvetixCust> NorvetixCusts { get; set; }

        public DbSet<NorvetixDevCust> NorvetixDevCusts { get; set; }

        public DbSet<Files.NorvetixFile> NorvetixFiles { get; set; }

        public DbSet<Records.NorvetixRecord> NorvetixRecords { get; set; }


        //eof DB entity @Volo.Abp.Cli.ProjectModification.EfCoreMigrationsOfModuleStep

        #endregion

        public NorvetixDbContext(DbContextOptions<NorvetixDbContext> options)
            : base(options)
        {

        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // The base configuration runs first so that ConfigureNorvetix's table mappings are
            // layered on top of ABP's own.
            base.OnModelCreating(builder);

            builder.ConfigureNorvetix();
        }
    }
}
