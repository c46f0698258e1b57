/*
 * Configuration for a proxy repository: the source repository name, the proxy storage name and the
 * update interval in minutes.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Configuration;

namespace Deployment.Repository.Virtual;

public class ProxyRepositoryConfiguration<TKey, TVersion> : RepositoryConfigurationBase<TKey, TVersion>
{
  public string SourceRepository { get; set; }
  public string ProxyStorage { get; set; }
  public int UpdateIntervalInMinutes { get; set; }
}
