/*
 * Registers the module's Entity Framework Core context with ABP and binds each entity to its own
 * repository class. The registration runs once at startup, while services are configured.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore
{
    /// <summary>
    /// The domain module and ABP's EF Core module are loaded first, so their services exist before
    /// this context is registered.
    /// </summary>
    [DependsOn(
        typeof(NorvetixDomainModule),
        typeof(AbpEntityFrameworkCoreModule)
    )]
    public class NorvetixEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAbpDbContext<NorvetixDbContext>(options =>
            {

                #region 自动生成的实体属性
                //bof Repositories @Volo.Abp.Cli.ProjectModification.EfCoreMigrationsOfModuleStep
                options.AddRepository<Devs.NorvetixDev, Devs.NorvetixDevRepository>();
                // Each AddRepository makes ABP's generic repository for that entity resolve to the
                // listed class rather than the default one.
                options.AddRepository<Custs.NorvetixCust, Custs.NorvetixCustRepository>();

                options.AddRepository<Devs.NorvetixDevCust, Devs.NorvetixDevCustRepository>();
                options.AddRepository<Files.NorvetixFile, Files.NorvetixFileRepository>();
                options.AddRepository<Records.NorvetixRecord, Records.NorvetixRecordRepository>();


                //eof Repositories @Volo.Abp.Cli.ProjectModification.EfCoreMigrationsOfModuleStep
                #endregion
            });
        }
    }
}
