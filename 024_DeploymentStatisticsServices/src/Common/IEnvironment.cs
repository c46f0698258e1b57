using System.IO.Abstractions;
using System.Reactive.Concurrency;
using Microsoft.Extensions.Logging;

namespace Deployment.Common;

/// <summary>
/// The file system, logger and scheduler, passed to repositories and storages as one dependency.
/// </summary>
public interface IEnvironment
{
    IFileSystem FileSystem { get; }

    ILogger Logger { get; }

    IScheduler Scheduler { get; }
}
