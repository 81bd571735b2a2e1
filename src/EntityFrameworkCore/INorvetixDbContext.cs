/*
 * Defines the context contract the repositories query, with one set per stored entity: devices,
 * customers, their links, files and records.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Zalvotia.Ics.Face.Norvetix.Devs;
using Zalvotia.Ics.Face.Norvetix.Custs;
using Zalvotia.Ics.Face.Norvetix.Files;
using Zalvotia.Ics.Face.Norvetix.Records;

namespace Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore
{
    /// <summary>
    /// ABP picks the connection string by this name for every context that implements this
    /// interface.
    /// </summary>
    [ConnectionStringName("Norvetix")]
    public interface INorvetixDbContext : IEfCoreDbContext
    {
        DbSet<NorvetixDev> NorvetixDevs { get; set; }
        DbSet<NorvetixCust> NorvetixCusts { get; set; }
        DbSet<NorvetixDevCust> NorvetixDevCusts { get; set; }
        DbSet<NorvetixFile> NorvetixFiles { get; set; }
        DbSet<NorvetixRecord> NorvetixRecords { get; set; }
    }
}
