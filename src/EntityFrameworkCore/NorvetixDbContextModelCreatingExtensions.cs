/*
 * Maps each entity to a table named from a prefix plus a fixed entity name, in an optional schema.
 * It applies ABP's conventions to each entity and caps the length of some string columns. The
 * prefix and schema start from module-wide defaults. A caller can change them through the options
 * callback, which runs before any mapping.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.Face.Norvetix.EntityFrameworkCore
{
    public static class NorvetixDbContextModelCreatingExtensions
    {
        public static void ConfigureNorvetix(
            this ModelBuilder builder,
            Action<NorvetixModelBuilderConfigurationOptions> optionsAction = null)
        {
            // A null builder throws ArgumentNullException before any options are built.
            Check.NotNull(builder, nameof(builder));

            var options = new NorvetixModelBuilderConfigurationOptions(
                NorvetixDbProperties.DbTablePrefix,
                NorvetixDbProperties.DbSchema
            );

            // Runs before any entity is mapped, so a caller's prefix applies to every table; a
            // prefix of App turns NorvetixDevs into AppNorvetixDevs.
            optionsAction?.Invoke(options);

            #region 自定义entityType
            builder.Entity<Devs.NorvetixDev>(b =>
            {
                b.ToTable(options.TablePrefix + "NorvetixDevs", options.Schema);

                b.ConfigureByConvention();

                // The terminal key is a string, limited here to 64 characters.
                b.Property(q => q.Id).HasMaxLength(64);
            });

            builder.Entity<Custs.NorvetixCust>(b =>
            {
                b.ToTable(options.TablePrefix + "NorvetixCusts", options.Schema);

                b.ConfigureByConvention();
            });

            builder.Entity<Devs.NorvetixDevCust>(b =>
            {
                b.ToTable(options.TablePrefix + "NorvetixDevCusts", options.Schema);

                b.ConfigureByConvention();
            });

            builder.Entity<Files.NorvetixFile>(b =>
            {
                b.ToTable(options.TablePrefix + "NorvetixFiles", options.Schema);

                b.ConfigureByConvention();
            });

            builder.Entity<Devs.NorvetixDev>(b =>
            {
                b.ToTable(options.TablePrefix + "NorvetixDevs", options.Schema);

                b.ConfigureByConvention();
            });

            builder.Entity<Records.NorvetixRecord>(b =>
            {
                b.ToTable(options.TablePrefix + "NorvetixRecords", options.Schema);

                b.ConfigureByConvention();

                // Record text columns get explicit limits: 64 for the serial, record, card and
                // person code columns, 16 for Temp, and 1024 for the image URL, remark and Back1
                // columns.
                b.Property(x => x.DevSn).HasMaxLength(64);
                b.Property(x => x.RecordNo).HasMaxLength(64);
                b.Property(x => x.CardNo).HasMaxLength(64);
                b.Property(x => x.CustCode).HasMaxLength(64);
                b.Property(x => x.Temp).HasMaxLength(16);
                b.Property(x => x.FaceImageUrl).HasMaxLength(1024);
                b.Property(x => x.Remark).HasMaxLength(1024);
                b.Property(x => x.Back1).HasMaxLength(1024);
            });
            #endregion
        }
    }
}
