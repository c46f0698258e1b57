/*
 * Registers eight setup repository variants with the generic builder. Each Use call pairs a name
 * string with a configuration type and a factory that turns a configuration of that type plus an
 * environment into the matching setup-specific repository. The base receives the configuration,
 * the string Setup and the environment.
 */
using Deployment.Common;
using Microsoft.Extensions.Configuration;

namespace Deployment.Repository.Setup {
    public class SetupRepositoryBuilder : RepositoryBuilderBase<SetupKey, SetupVersion, ISetupRepository> {

        /// <summary>
        /// Update scheduler and statistics service default to null and are then passed on as null.
        /// </summary>
        public SetupRepositoryBuilder(IConfiguration configuration, IEnvironment environment, Deployment.UpdateScheduler.Services.UpdateScheduler.IUpdateScheduler updateScheduler = null, Deployment.Statistics.Services.IStatisticsService statisticsService = null) : base(configuration, "Setup", environment) {
            // Each factory uses the environment the base hands it, not this constructor's
            // environment parameter.
            Use<Deployment.Repository.Source.LocalRepositoryConfiguration<SetupKey, SetupVersion>>("Local",
                (Deployment.Repository.Source.LocalRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Source.LocalSetupRepository(config, env)
            );
            Use<Deployment.Repository.Virtual.CombinedRepositoryConfiguration<SetupKey, SetupVersion>>("Combined",
                (Deployment.Repository.Virtual.CombinedRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Virtual.CombinedSetupRepository(config, env)
            );
            Use<Deployment.Repository.Virtual.CachedRepositoryConfiguration<SetupKey, SetupVersion>>("Cached",
                (Deployment.Repository.Virtual.CachedRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Virtual.CachedSetupRepository(config, env)
            );
            Use<Deployment.Repository.Virtual.RedirectedRepositoryConfiguration<SetupKey, SetupVersion>>("Redirected",
                (Deployment.Repository.Virtual.RedirectedRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Virtual.RedirectedSetupRepository(config, env)
            );
            Use<Deployment.Repository.Virtual.ReducedRepositoryConfiguration<SetupKey, SetupVersion>>("Reduced",
                (Deployment.Repository.Virtual.ReducedRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Virtual.ReducedSetupRepository(config, env)
            );
            Use<Deployment.Repository.Source.RemoteRepositoryConfiguration<SetupKey, SetupVersion>>("Remote",
                (Deployment.Repository.Source.RemoteRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Source.RemoteSetupRepository(config, env)
            );
            // Proxy is the only variant given the update scheduler and statistics service; the
            // lambda captures the constructor arguments, so every proxy this builder creates
            // shares them.
            Use<Deployment.Repository.Virtual.ProxyRepositoryConfiguration<SetupKey, SetupVersion>>("Proxy",
                (Deployment.Repository.Virtual.ProxyRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Virtual.ProxySetupRepository(config, env, updateScheduler, statisticsService)
            );
            Use<Deployment.Repository.Virtual.CachedKeysAndVersionsRepositoryConfiguration<SetupKey, SetupVersion>>("CachedKeysAndVersions",
                (Deployment.Repository.Virtual.CachedKeysAndVersionsRepositoryConfiguration<SetupKey, SetupVersion> config, IEnvironment env) => new Deployment.Repository.Setup.Virtual.CachedKeysAndVersionsSetupRepository(config, env)
            );
        }

    }

}
