/*
 * A short console host: starts the module on SQLite with appsettings.json's Norvetix connection
 * string, gives a person a name through the repositories and prints what the person change
 * handler left on the terminal and on the person's authorization rows.
 * Usage: dotnet run --project example -- [terminal serial] [person sync id] [person name]
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Face.Norvetix.Custs;
using Zalvotia.Ics.Face.Norvetix.Devs;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;

namespace Zalvotia.Ics.Face.Norvetix.Example
{
    [DependsOn(typeof(NorvetixEntityFrameworkCoreModule))]
    public class NorvetixExampleModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            Configure<AbpDbContextOptions>(options =>
                options.Configure(x => x.DbContextOptions.UseSqlite(x.ConnectionString)));
        }
    }

    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var devSn = args.Length > 0 ? args[0] : "T001";
            var asyncId = args.Length > 1 ? args[1] : "P001";
            var custName = args.Length > 2 ? args[2] : "Alice";

            // appsettings.json and the database file lie beside the program, wherever it starts from.
            Environment.CurrentDirectory = AppContext.BaseDirectory;
            using var application = await AbpApplicationFactory.CreateAsync<NorvetixExampleModule>();
            await application.InitializeAsync();
            using var scope = application.ServiceProvider.CreateScope();
            await scope.ServiceProvider.GetRequiredService<NorvetixDbContext>().Database.EnsureCreatedAsync();

            var devRepository = scope.ServiceProvider.GetRequiredService<INorvetixDevRepository>();
            var custRepository = scope.ServiceProvider.GetRequiredService<INorvetixCustRepository>();
            var devCustRepository = scope.ServiceProvider.GetRequiredService<INorvetixDevCustRepository>();

            var dev = await devRepository.GetByDevSnAsync(devSn)
                ?? await devRepository.InsertAsync(new NorvetixDev { Id = devSn, DevSn = devSn });
            var cust = await custRepository.GetByAsyncIdAsync(asyncId)
                ?? await custRepository.InsertAsync(new NorvetixCust { AsyncId = asyncId });
            if (await devCustRepository.GetAsync(devSn, cust.Id) == null)
            {
                await devCustRepository.InsertAsync(new NorvetixDevCust { DevSn = devSn, CustId = cust.Id });
            }

            cust.CustName = custName;
            await custRepository.UpdateAsync(cust);

            Console.WriteLine($"Terminal {dev.DevSn}: CustVer {dev.CustVer}, CustCount {dev.CustCount}, " +
                $"FaceCount {dev.FaceCount}, CustLastUpdateTime {dev.CustLastUpdateTime:O}");
            foreach (var devCust in await devCustRepository.GetListByCustIdAsync(cust.Id))
            {
                Console.WriteLine($"Row {devCust.DevSn}/{cust.AsyncId}: CustName {devCust.CustName}, Ver {devCust.Ver}");
            }

            await application.ShutdownAsync();
        }
    }
}
