/*
 * Stand-in for ABP's EF Core module and its context registration, which NuGet does not serve here:
 * written from this repository's callers, not from ABP. The host's module picks the provider by
 * configuring AbpDbContextOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EventBus;
using Volo.Abp.Modularity;

namespace Volo.Abp.EntityFrameworkCore
{
    /// <summary>
    /// Registers the EF Core context once per DI scope, using the provider that the host sets
    /// through AbpDbContextOptions, along with its context interfaces and listed repositories,
    /// which reach the scope's context through ScopedDbContextProvider.
    /// </summary>
    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void PreConfigureServices(ServiceConfigurationContext context)
        {
            // Conventionally registered local event handlers are also exposed under their handler
            // interfaces, where AbpDbContext looks for them after a save.
            context.Services.OnExposing(exposing => exposing.ExposedTypes.AddRange(
                exposing.ImplementationType.GetInterfaces()
                    .Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ILocalEventHandler<>))
                    .Select(x => new ServiceIdentifier(x))));
        }

        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(ScopedDbContextProvider<>));
        }
    }

    public class AbpDbContextOptions
    {
        internal Action<AbpDbContextConfigurationContext> ConfigureAction { get; private set; }

        public void Configure(Action<AbpDbContextConfigurationContext> action)
        {
            ConfigureAction = action;
        }
    }

    public class AbpDbContextConfigurationContext
    {
        public string ConnectionString { get; init; }

        public DbContextOptionsBuilder DbContextOptions { get; init; }
    }

    public class AbpDbContextRegistrationOptions
    {
        internal List<Type> RepositoryTypes { get; } = new List<Type>();

        public void AddRepository<TEntity, TRepository>()
        {
            RepositoryTypes.Add(typeof(TRepository));
        }
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the context once per DI scope, also under each of its interfaces that extends
        /// IEfCoreDbContext, and each listed repository under I + its name and under IRepository.
        /// The connection string is the one named by the context's ConnectionStringName, else Default.
        /// </summary>
        public static IServiceCollection AddAbpDbContext<TDbContext>(
            this IServiceCollection services,
            Action<AbpDbContextRegistrationOptions> optionsBuilder = null)
            where TDbContext : AbpDbContext<TDbContext>
        {
            var options = new AbpDbContextRegistrationOptions();
            optionsBuilder?.Invoke(options);

            services.AddScoped(serviceProvider =>
            {
                var configuration = serviceProvider.GetRequiredService<IConfiguration>();
                var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name ?? "Default";
                var builder = new DbContextOptionsBuilder<TDbContext>();
                // If no module calls Configure, this stub leaves the builder unconfigured, whereas
                // ABP throws an AbpException for a context that has no configuration.
                serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.ConfigureAction?.Invoke(
                    new AbpDbContextConfigurationContext
                    {
                        ConnectionString = configuration.GetConnectionString(name) ?? configuration.GetConnectionString("Default"),
                        DbContextOptions = builder
                    });
                var dbContext = ActivatorUtilities.CreateInstance<TDbContext>(serviceProvider, builder.Options);
                dbContext.ServiceProvider = serviceProvider;
                return dbContext;
            });

            foreach (var contextInterface in typeof(TDbContext).GetInterfaces()
                         .Where(x => x != typeof(IEfCoreDbContext) && typeof(IEfCoreDbContext).IsAssignableFrom(x)))
            {
                services.AddScoped(contextInterface, serviceProvider => serviceProvider.GetRequiredService<TDbContext>());
            }

            foreach (var repositoryType in options.RepositoryTypes)
            {
                services.AddTransient(repositoryType.GetInterface("I" + repositoryType.Name), repositoryType);
                services.AddTransient(repositoryType.GetInterfaces()
                    .First(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IRepository<,>)), repositoryType);
            }

            return services;
        }
    }

    /// <summary>
    /// ABP's provider needs a current unit of work and throws without one, but this stub hands back
    /// the scope's context with no unit of work.
    /// </summary>
    internal class ScopedDbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
    {
        private readonly IServiceProvider _serviceProvider;

        public ScopedDbContextProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public Task<TDbContext> GetDbContextAsync()
        {
            return Task.FromResult(_serviceProvider.GetRequiredService<TDbContext>());
        }
    }
}
