/*
 * Hands out one index per repository name, created on first request and shared by every later
 * request for that name in any letter case.
 */
using System.Collections.Concurrent;

namespace Deployment.Search.Package.Internal;

/// <summary>
/// One index for each repository name (case-insensitive).
/// </summary>
public abstract class LocalSearchDbContextProviderBase<TDbContext>
    where TDbContext : new()
{
    private readonly ConcurrentDictionary<string, TDbContext> _dbContexts = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Under concurrent first requests the factory may run more than once, but only one instance is
    /// stored and returned to all callers.
    /// </summary>
    public TDbContext GetDbContext(string repositoryName) => _dbContexts.GetOrAdd(repositoryName, _ => new TDbContext());
}
