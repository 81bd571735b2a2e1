/*
 * Tests of the module, each through an ABP application started with the example's host
 * module on SQLite database files in a folder of the test's own, as a host starts it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.Face.Norvetix.Custs;
using Zalvotia.Ics.Face.Norvetix.Devs;
using Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.Example;
using Zalvotia.Ics.Face.Norvetix.Files;
using Zalvotia.Ics.Face.Norvetix.Records;

namespace Zalvotia.Ics.Face.Norvetix.Tests
{
    /// <summary>
    /// Each test starts one or more full applications with Start, which gives every connection name
    /// its own SQLite file in the test's temp folder and returns a fresh scope. A second Start on
    /// the same folder finds the files already there, so reading through it shows what the first
    /// scope saved rather than what that scope's context still tracks. Dispose shuts down every
    /// application and then removes the folder, so no test sees another test's data.
    /// </summary>
    public class NorvetixTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a folder of its own.
        /// </summary>
        private readonly DirectoryInfo _directory = Directory.CreateTempSubdirectory();
        /// <summary>
        /// Start returns only the scope's services, so the applications are kept here for Dispose
        /// to shut down.
        /// </summary>
        private readonly List<IAbpApplicationWithInternalServiceProvider> _applications = new();

        /// <summary>
        /// Starts the application with a connection string for each name (Norvetix when none is
        /// given), each to the database file of that name, creates the database from the model and
        /// returns the services of a new scope.
        /// </summary>
        private IServiceProvider Start(params string[] connectionStringNames)
        {
            // Each name becomes a connection string to a file of that name, for example
            // Start("Default") gives ConnectionStrings:Default = Data Source=<folder>/Default.db,
            // and calling Start() with no names means Norvetix only.
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection((connectionStringNames.Length > 0 ? connectionStringNames : new[] { "Norvetix" })
                    .ToDictionary(x => "ConnectionStrings:" + x, x => $"Data Source={Path.Combine(_directory.FullName, x)}.db"))
                .Build();
            // The in-memory configuration replaces the host's, so the example's appsettings.json
            // plays no part in the tests.
            var application = AbpApplicationFactory.Create<NorvetixExampleModule>(options =>
                options.Services.ReplaceConfiguration(configuration));
            _applications.Add(application);
            application.Initialize();
            var services = application.ServiceProvider.CreateScope().ServiceProvider;
            // EnsureCreated only builds the schema when the file has no tables yet, so a later
            // Start on the same files keeps the rows already stored there.
            services.GetRequiredService<NorvetixDbContext>().Database.EnsureCreated();
            return services;
        }

        public void Dispose()
        {
            _applications.ForEach(x => x.Dispose());
            // Pooled SQLite connections can keep the database files open, and the folder delete
            // below could fail if they were not cleared first.
            SqliteConnection.ClearAllPools();
            _directory.Delete(true);
        }

        [Fact]
        public void StartResolvesTheModulesClassesAndMakesItsTables()
        {
            var services = Start();

            var context = Assert.IsType<NorvetixDbContext>(services.GetRequiredService<INorvetixDbContext>());
            Assert.IsType<NorvetixDevRepository>(services.GetRequiredService<INorvetixDevRepository>());
            Assert.IsType<NorvetixCustRepository>(services.GetRequiredService<INorvetixCustRepository>());
            Assert.IsType<NorvetixCustRepository>(services.GetRequiredService<IRepository<NorvetixCust, long>>());
            Assert.IsType<NorvetixDevCustRepository>(services.GetRequiredService<INorvetixDevCustRepository>());
            Assert.IsType<NorvetixFileRepository>(services.GetRequiredService<INorvetixFileRepository>());
            Assert.IsType<NorvetixRecordRepository>(services.GetRequiredService<INorvetixRecordRepository>());

            // For a scalar query, EF Core's SqlQueryRaw reads a column named Value, which is why
            // the name column is aliased.
            Assert.Equal(
                new[] { "NorvetixCusts", "NorvetixDevCusts", "NorvetixDevs", "NorvetixFiles", "NorvetixRecords" },
                context.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE name LIKE 'Norvetix%'")
                    .ToList().OrderBy(x => x));
            // The model pins the string lengths: a terminal's key gets 64, and a record's fields
            // get 64, except Temp with 16 and the three free-text fields with 1024 each.
            Assert.Equal(64, context.Model.FindEntityType(typeof(NorvetixDev)).FindProperty("Id").GetMaxLength());
            var record = context.Model.FindEntityType(typeof(NorvetixRecord));
            Assert.Equal(
                new int?[] { 64, 64, 64, 64, 16, 1024, 1024, 1024 },
                new[] { "DevSn", "RecordNo", "CardNo", "CustCode", "Temp", "FaceImageUrl", "Remark", "Back1" }
                    .Select(x => record.FindProperty(x).GetMaxLength()));
        }

        [Fact]
        public void ConnectionStringIsNorvetixElseDefault()
        {
            // With only Default configured, the context falls back to Default.db. Once Norvetix is
            // also present, it wins over Default.
            Assert.EndsWith("Default.db", Start("Default").GetRequiredService<NorvetixDbContext>().Database.GetConnectionString());
            Assert.EndsWith("Norvetix.db", Start("Default", "Norvetix").GetRequiredService<NorvetixDbContext>().Database.GetConnectionString());
        }

        [Fact]
        public void ConfigureNorvetixTakesTheCallersPrefixAndSchema()
        {
            // A bare ModelBuilder with no provider is enough to read table names and schemas
            // without opening a database.
            var builder = new ModelBuilder();

            builder.ConfigureNorvetix(options =>
            {
                options.TablePrefix = "App";
                options.Schema = "App";
            });

            // The caller's prefix is put in front of each table name, so NorvetixDevs becomes
            // AppNorvetixDevs, and the schema applies to all five entity types.
            Assert.All(builder.Model.GetEntityTypes(), x => Assert.Equal("App", x.GetSchema()));
            Assert.Equal(
                new[] { "AppNorvetixCusts", "AppNorvetixDevCusts", "AppNorvetixDevs", "AppNorvetixFiles", "AppNorvetixRecords" },
                builder.Model.GetEntityTypes().Select(x => x.GetTableName()).OrderBy(x => x));
        }

        [Fact]
        public async Task GetByAsyncIdAsyncFindsThePersonOrNull()
        {
            var custs = Start().GetRequiredService<INorvetixCustRepository>();
            var cust = await custs.InsertAsync(new NorvetixCust { AsyncId = "P1" });
            await custs.InsertAsync(new NorvetixCust { AsyncId = "P2" });

            Assert.Equal(cust.Id, (await custs.GetByAsyncIdAsync("P1")).Id);
            // An unknown sync id gives null rather than an exception.
            Assert.Null(await custs.GetByAsyncIdAsync("P9"));
        }

        [Fact]
        public async Task TerminalLookUpsGoBySerial()
        {
            var devs = Start().GetRequiredService<INorvetixDevRepository>();
            await devs.InsertAsync(new NorvetixDev { Id = "1", DevSn = "T1" });
            await devs.InsertAsync(new NorvetixDev { Id = "2", DevSn = "T2" });

            Assert.Equal("1", (await devs.GetByDevSnAsync("T1")).Id);
            Assert.Null(await devs.GetByDevSnAsync("T9"));
            // Serials with no terminal are left out of the result instead of showing up as nulls.
            Assert.Equal(new[] { "2" }, (await devs.GetListAsync(new[] { "T2", "T9" })).Select(x => x.Id));
            // An empty array and a null array both give null rather than an empty list, unlike
            // GetListByCustIdAsync, which gives an empty list for an unknown person.
            Assert.Null(await devs.GetListAsync(new string[0]));
            Assert.Null(await devs.GetListAsync(null));
        }

        [Fact]
        public async Task AuthorizationLookUpsGoByTerminalAndPerson()
        {
            var devCusts = Start().GetRequiredService<INorvetixDevCustRepository>();
            var devCust = await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T1", CustId = 1 });
            await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T2", CustId = 1 });
            await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T1", CustId = 2 });

            Assert.Equal(devCust.Id, (await devCusts.GetAsync("T1", 1)).Id);
            // Terminal T2 and person 2 each appear in other rows, but never together, so the
            // look-up only matches when both keys are on the same row.
            Assert.Null(await devCusts.GetAsync("T2", 2));
            Assert.Equal(new[] { "T1", "T2" }, (await devCusts.GetListByCustIdAsync(1)).Select(x => x.DevSn).OrderBy(x => x));
            Assert.Empty(await devCusts.GetListByCustIdAsync(9));
        }

        [Fact]
        public async Task FilesAndRecordsAreStoredAndReadBack()
        {
            var services = Start();
            var file = await services.GetRequiredService<INorvetixFileRepository>().InsertAsync(new NorvetixFile());
            var record = await services.GetRequiredService<INorvetixRecordRepository>()
                .InsertAsync(new NorvetixRecord { DevSn = "T1", Temp = "36.5", Remark = "in" });

            // A second application on the same files shows that both rows reached the database,
            // with no help from the first context's tracking.
            var again = Start();

            // The file's Id is read from the entity the insert returned, which holds the key that
            // the save stored.
            Assert.Equal(file.Id, again.GetRequiredService<INorvetixFileRepository>().Single().Id);
            var stored = again.GetRequiredService<INorvetixRecordRepository>().Single(x => x.Id == record.Id);
            Assert.Equal(("T1", "36.5", "in"), (stored.DevSn, stored.Temp, stored.Remark));
        }

        [Fact]
        public async Task PersonChangeKeepsItsTerminalsInStep()
        {
            var services = Start();
            var devs = services.GetRequiredService<INorvetixDevRepository>();
            var custs = services.GetRequiredService<INorvetixCustRepository>();
            var devCusts = services.GetRequiredService<INorvetixDevCustRepository>();
            foreach (var devSn in new[] { "T1", "T2", "T3" })
            {
                // Every terminal starts at CustVer 5, so a 6 afterwards marks exactly the
                // terminals that the change reached.
                await devs.InsertAsync(new NorvetixDev { Id = devSn, DevSn = devSn, CustVer = 5 });
            }
            var cust = await custs.InsertAsync(new NorvetixCust { AsyncId = "P1" });
            var other = await custs.InsertAsync(new NorvetixCust { AsyncId = "P2" });
            // The changed person's rows start at Ver 3, while the other person's rows stay at 0
            // with no name.
            await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T1", CustId = cust.Id, Ver = 3 });
            await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T2", CustId = cust.Id, Ver = 3 });
            await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T1", CustId = other.Id });
            await devCusts.InsertAsync(new NorvetixDevCust { DevSn = "T3", CustId = other.Id });
            // Person P3 has no authorization rows, so its update below should leave every terminal
            // and row as it was.
            var withoutRows = await custs.InsertAsync(new NorvetixCust { AsyncId = "P3" });

            cust.CustName = "New";
            cust.CustSex = 1;
            cust.CardNo = "C9";
            cust.FaceId = 99;
            // Each update saves at once, and that save passes the changed person to this scope's
            // local event handlers, which are expected to leave the rows and terminals checked
            // below.
            await custs.UpdateAsync(cust);
            withoutRows.CustName = "Nobody";
            await custs.UpdateAsync(withoutRows);

            var again = Start();
            var rows = await again.GetRequiredService<INorvetixDevCustRepository>().GetListByCustIdAsync(cust.Id);
            Assert.Equal(2, rows.Count);
            // Both of the person's rows now carry the new copy of every detail, and their Ver has
            // moved from 3 to 4.
            Assert.All(rows, x => Assert.Equal(("New", 1, "C9", 99L, 4), (x.CustName, x.CustSex, x.CardNo, x.FaceId, x.Ver)));
            // Rows of another person on the same terminal T1 keep their own details and version.
            Assert.All(await again.GetRequiredService<INorvetixDevCustRepository>().GetListByCustIdAsync(other.Id),
                x => Assert.Equal((null, 0), (x.CustName, x.Ver)));
            var terminals = again.GetRequiredService<INorvetixDevRepository>().OrderBy(x => x.DevSn).ToList();
            // T1 and T2 hold the changed person: CustVer goes from 5 to 6, an update time is set,
            // and both counts equal the terminal's rows (T1 has two, T2 one). T3 holds only the
            // other person, so it keeps 5, zero counts and no time.
            Assert.Equal(
                new (int, int, int, bool)[] { (6, 2, 2, true), (6, 1, 1, true), (5, 0, 0, false) },
                terminals.Select(x => (x.CustVer, x.CustCount, x.FaceCount, x.CustLastUpdateTime != null)));
        }
    }
}
