/*
 * Binds the generic configuration-driven repository collection to setup keys and versions,
 * building repositories through a SetupRepositoryBuilder made for each configuration.
 */
using Deployment.Common;
using Deployment.Storage;
using Microsoft.Extensions.Configuration;
using System;

namespace Deployment.Repository.Setup {

    public class ConfigurationBasedSetupRepositoryCollection : ConfigurationBasedRepositoryCollectionBase<ISetupRepository, SetupKey, SetupVersion>, ISetupRepositoryCollection {

        /// <summary>
        /// The lambda captures environment, update scheduler and statistics service, so every
        /// builder the base creates shares those same instances.
        /// </summary>
        public ConfigurationBasedSetupRepositoryCollection(IConfiguration configuration, Action<StorageBuilder> configureStorages, IEnvironment environment, Deployment.UpdateScheduler.Services.UpdateScheduler.IUpdateScheduler updateScheduler, Deployment.Statistics.Services.IStatisticsService statisticsService) : base(configuration, configureStorages, (c) => new SetupRepositoryBuilder(c, environment, updateScheduler, statisticsService)) {
        }

    }

}
