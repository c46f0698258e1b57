/*
 * Hosted-service contract that records one download per call, described by five strings.
 */
using Microsoft.Extensions.Hosting;

namespace Deployment.Statistics.Services;

public interface IStatisticsService : IHostedService
{
    void AddDownload(
        string artifactKind,
        string repositoryName,
        string key,
        string version,
        string packageName);
}
