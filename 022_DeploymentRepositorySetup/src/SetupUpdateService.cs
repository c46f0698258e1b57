/*
 * Update service for setup keys and versions; the interval and the optional scheduler, null when
 * omitted, go unchanged to the generic base.
 */
using System;
using Deployment.UpdateScheduler.Services.UpdateScheduler;
using System.Reactive.Concurrency;

namespace Deployment.Repository.Setup {
    public class SetupUpdateService : UpdateService<SetupKey, SetupVersion> {

        public SetupUpdateService(TimeSpan interval, IScheduler scheduler = null) : base(interval, scheduler) {
        }

    }
}
