/*
 * Handles package keys and semantic versions as repository artifacts: it reads and writes them in
 * string dictionaries, parses them from configuration strings and orders them. One instance serves
 * as both the key comparer and the version comparer. Dictionary reads and key writes share
 * ValidatePackageKeyParts, so both require a key with at least one part, a non-empty Id2 and an Id
 * that is a valid Guid. Parse failures surface as ArgumentException.
 */
using System;
using System.Collections.Generic;
using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package.Internal
{
  internal class PackageHandlerBare : IArtifactHandler<PackageKey, SemanticVersion>, IComparer<PackageKey>, IComparer<SemanticVersion>
  {
    #region IArtifactHandler

    public IComparer<PackageKey> KeyComparer => this;

    public IComparer<SemanticVersion> VersionComparer => this;

    public string UrlPart => "package";

    /// <summary>
    /// Keys are ordered with null first, then by Id2 and then by Id, both ordinal, so Id2 "a" sorts
    /// before "b" whatever their Ids.
    /// </summary>
    public int Compare(PackageKey x, PackageKey y)
    {
      if (x == null)
        return y == null ? 0 : -1;
      if (y == null)
        return 1;
      if (ReferenceEquals(x, y))
        return 0;
      if (x.Equals(y))
        return 0;
      var d1 = string.CompareOrdinal(x.Id2, y.Id2);
      if (d1 != 0)
        return d1;
      // A missing Id becomes a null string, which CompareOrdinal sorts before any Guid text.
      var x1 = x.Id?.ToString();
      var y1 = y.Id?.ToString();
      return string.CompareOrdinal(x1, y1);
    }

    public int Compare(SemanticVersion x, SemanticVersion y)
    {
      return SemanticVersionComparer.Instance.Compare(x, y);
    }

    public PackageKey GetKeyFromDictionary(IDictionary<string, string> dictionary)
    {
      if (dictionary == null)
        throw new ArgumentNullException(nameof(dictionary));

      // A missing entry leaves the value null, and validation then rejects the key only if both
      // parts are missing.
      dictionary.TryGetValue("id", out var idString);
      dictionary.TryGetValue("id2", out var id2);
      ValidatePackageKeyParts(idString, id2, out var id);
      return new PackageKey { Id = id, Id2 = id2 };
    }

    public PackageKey GetKeyFromConfigurationString(string s)
    {
      if (s == null)
        throw new ArgumentNullException(nameof(s));

      // A single part that parses as a Guid is always taken as Id, never as Id2. With two parts
      // the Guid may come first or second, as in "<guid>;Tool" or "Tool;<guid>". An empty string,
      // three or more parts, or two parts without a Guid all reach the throw.
      var splits = s.Split(';');
      if (splits.Length == 1)
      {
        if (Guid.TryParse(splits[0], out var guid))
          return new PackageKey { Id = guid };
        if (splits[0].Length > 0)
          return new PackageKey { Id2 = splits[0] };
      }
      else if (splits.Length == 2)
      {
        if (Guid.TryParse(splits[0], out var guid) && splits[1].Length > 0)
          return new PackageKey { Id = guid, Id2 = splits[1] };
        // A Guid followed by an empty part fails both checks, because the empty second part does
        // not parse as a Guid.
        if (splits[0].Length > 0 && Guid.TryParse(splits[1], out guid))
          return new PackageKey { Id2 = splits[0], Id = guid };
      }
      throw new ArgumentException("Invalid configuration string.", nameof(s));
    }

    public SemanticVersion GetVersionFromDictionary(IDictionary<string, string> dictionary)
    {
      if (dictionary == null)
        throw new ArgumentNullException(nameof(dictionary));

      dictionary.TryGetValue("version", out var versionString);
      if (versionString == null)
        throw new ArgumentException("Version is missing.", nameof(dictionary));
      try
      {
        return new SemanticVersion(versionString);
      }
      catch
      {
        // The parse error is dropped, and any failure becomes the same ArgumentException.
        throw new ArgumentException("Invalid version.", nameof(dictionary));
      }
    }

    public SemanticVersion GetVersionFromConfigurationString(string s)
    {
      if (s == null)
        throw new ArgumentNullException(nameof(s));
      try
      {
        return new SemanticVersion(s);
      }
      catch
      {
        throw new ArgumentException("Invalid version.", nameof(s));
      }
    }

    public void PutKeyIntoDictionary(PackageKey key, IDictionary<string, string> dictionary)
    {
      if (key == null)
        throw new ArgumentNullException(nameof(key));
      if (dictionary == null)
        throw new ArgumentNullException(nameof(dictionary));

      // Validation runs before any write, so an invalid key leaves the dictionary unchanged.
      ValidatePackageKeyParts(key.Id?.ToString(), key.Id2, out var id);
      if (id != null)
        dictionary["id"] = key.Id.ToString();
      if (key.Id2 != null)
        dictionary["id2"] = key.Id2;
    }

    public void PutVersionIntoDictionary(SemanticVersion version, IDictionary<string, string> dictionary)
    {
      if (version == null)
        throw new ArgumentNullException(nameof(version));
      if (dictionary == null)
        throw new ArgumentNullException(nameof(dictionary));

      dictionary["version"] = version.ToString(false);
    }
    #endregion

    internal static void ValidatePackageKeyParts(string idString, string id2, out Guid? id)
    {
      // The checks run in this order: at least one part must exist, then Id2 must not be empty,
      // then Id must parse. Id2 may be null when Id is given.
      if (id2 == null && idString == null)
        throw new ArgumentException("Neither Id nor Id2 are specified.");
      if (id2 == "")
        throw new ArgumentException("Id2 is empty.", nameof(id2));
      id = null;
      if (idString != null)
      {
        if (Guid.TryParse(idString, out var guid))
          id = guid;
        else
          throw new ArgumentException("Invalid Id.", nameof(idString));
      }
    }
  }
}
