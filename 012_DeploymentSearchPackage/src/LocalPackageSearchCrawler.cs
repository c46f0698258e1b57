/*
 * Builds search payloads for packages held in a package repository. GetPayloadAsync downloads one
 * key and version, then reads the manifest, tags and language model version from the download. It
 * also unzips the package into a new temporary directory and passes every extracted *.plugin.dll
 * to PlugInAnalyzer to get the plug-in bundle. Deleting that directory is started in a finally
 * block, but it runs on a background task with retries, so the payload is returned without waiting
 * for the deletion to finish.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ELREVIA.APPlugInAnalyzer;
using Deployment.Common;
using Deployment.Repository;
using Deployment.Repository.Package;
using Deployment.Repository.Package.Content;
using Deployment.Repository.Package.Metadata;
using Deployment.Repository.Versioning;
using Deployment.Search.Package.Internal;
using Deployment.Search.Package.SearchCriteria;
using Deployment.UpdateScheduler.Services.UpdateScheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Deployment.Search.Package
{
    public class LocalPackageSearchCrawler : LocalSearchCrawlerBase<IPackageRepository, IPackageRepositoryCollection, PackageKey, SemanticVersion, PackageSearchCriteria,
        PackageSearchPayload, PackageSearchDbContext, PackageSearchDbContextProvider>
    {
        /// <summary>
        /// The update scheduler is optional and defaults to null. The fixed "package" string is
        /// passed to the base along with the other dependencies, unchanged.
        /// </summary>
        public LocalPackageSearchCrawler(IPackageRepositoryCollection repositoryCollection, IOptions<LocalSearchCrawlerOptions> options,
            PackageSearchDbContextProvider dbContextProvider, Common.IEnvironment environment, IUpdateScheduler updateScheduler = null)
            : base (repositoryCollection, options, dbContextProvider, environment, updateScheduler, "package")
        {
        }

        protected override IArtifactHandler<PackageKey, SemanticVersion> ArtifactHandler => PackageHandler.Bare;

        protected override async Task<PackageSearchPayload> GetPayloadAsync(IPackageRepository repository, PackageKey key, SemanticVersion version, string etag, CancellationToken cancellationToken)
        {
            // The download is disposed when this using block ends, so every read from it,
            // including the full extraction, happens before the payload is returned.
            using (var download = await repository.GetContentAsync(key, version, etag, null, cancellationToken))
            {
                // A null download gives a null payload instead of an exception.
                if (download == null)
                    return null;

                var manifest = repository.PackageHandler.GetPackageManifest(download);

                return new PackageSearchPayload
                {
                    ETag = download.ETag,
                    PackageManifest = manifest,
                    PlugInBundle = ExtractPackageAndAnalyzePlugIns(repository, download, manifest),
                    Tags = repository.PackageHandler.GetTags(download),
                    LanguageModelVersion = repository.PackageHandler.GetLanguageModelVersion(download)
                };
            }
        }

        /// <summary>
        /// Returns null instead of throwing when extraction or analysis fails, so a broken package
        /// still gets a payload, just with no plug-in bundle.
        /// </summary>
        private static PlugInBundle ExtractPackageAndAnalyzePlugIns(IPackageRepository repository, RepositoryContentDownload download, PackageManifest manifest)
        {
            var fileSystem = repository.Environment.FileSystem;
            var logger = repository.Environment.Logger;

            // A new GUID on each call gives each extraction its own directory, so concurrent calls
            // never write to the same files.
            var tempPath = fileSystem.Path.Combine(fileSystem.Path.GetTempPath(), "LocalPackageSearchService", Guid.NewGuid().ToString());
            var analyzer = new PlugInAnalyzer(new PlugInAnalyzerEnvironment(fileSystem), logger);

            var packageDescription = $"{manifest.Key.Id} ({manifest.Name.Neutral}), {manifest.Version}";

            try
            {
                IEnumerable<string> plugInFilePaths;
                using (var openPackageResult = repository.PackageHandler.OpenPackage(download))
                using (var zipArchive = new ZipArchive(openPackageResult.Stream))
                {
                    // Entries with an empty Name are directory entries; the directories they stand
                    // for are created on demand from the file paths below.
                    foreach (var entry in zipArchive.Entries.Where(e => !string.IsNullOrEmpty(e.Name)))
                    {
                        // Converts to backslash separators and strips any leading separator, e.g.
                        // "/lib/x.plugin.dll" becomes "lib\x.plugin.dll".
                        var relativeEntryName = entry.FullName.Replace('/', '\\').TrimStart('\\');
                        var absolutePath = System.IO.Path.GetFullPath(fileSystem.Path.Join(tempPath, relativeEntryName));
                        // If an entry's resolved full path does not start with the temp directory,
                        // for example a name containing "..", the entry is logged and skipped
                        // instead of written.
                        if (!absolutePath.StartsWith(tempPath))
                        {
                            // Prevent zip slip style attacks
                            logger?.LogWarning($"Warning while extracting package {packageDescription}: '{relativeEntryName}' could not be extracted due to zip slip protection");
                            continue;
                        }

                        var targetDirectory = fileSystem.Path.GetDirectoryName(absolutePath);
                        fileSystem.Directory.CreateDirectory(targetDirectory);

                        // CreateNew throws if the file already exists, so two entries that map to
                        // the same path end in the catch below, and the whole bundle becomes null.
                        using (var entryStream = entry.Open())
                        using (var fileStream = fileSystem.FileStream.Create(absolutePath, System.IO.FileMode.CreateNew))
                        {
                            entryStream.CopyTo(fileStream);
                        }
                    }
                }
                // The search runs after the archive is closed and covers all subdirectories of the
                // extraction directory.
                plugInFilePaths = fileSystem.Directory.GetFiles(tempPath, "*.plugin.dll", System.IO.SearchOption.AllDirectories);
                return analyzer.AnalyzePlugInBundle(plugInFilePaths, true, true);
            }
            catch (Exception ex)
            {
                logger?.LogError($"Error while extracting package {packageDescription}: " + ex.Message);
                return null;
            }
            finally
            {
                // This call returns at once and the deletion continues in the background, so the
                // directory can still exist after the method returns.
                PatientlyDeleteDirectory(tempPath, fileSystem, logger, packageDescription);
            }
        }

        /// <summary>
        /// Callers never wait on the task. A successful delete ends it without logging, and a
        /// warning is logged only after every attempt has failed. Each sleep blocks a thread-pool
        /// thread.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static void PatientlyDeleteDirectory(
            string path,
            System.IO.Abstractions.IFileSystem fileSystem,
            Microsoft.Extensions.Logging.ILogger logger,
            string packageDescription)
        {
            // Deleting directory immediately after analysis can fail due to delayed unloading of the assemblies.
            // Simply wait another minute and retry up to an hour.
            Task.Run(() =>
            {
                var lastException = (Exception)null;
                for (var i = 0; i < 60; i++)
                {
                    try
                    {
                        fileSystem.SafeDirectoryDelete(path);
                    }
                    catch (Exception e)
                    {
                        lastException = e;
                        Thread.Sleep(60000);
                        continue;
                    }
                    return;
                }
                // The warning uses the last caught exception. The fallback IOException only
                // provides a message when no exception was recorded.
                lastException = lastException
                    ?? new System.IO.IOException($"Cannot delete directory '{path}'.");
                logger?.LogWarning($"Could not delete temporary directory {path} after analyzing package {packageDescription}: {lastException.Message}");
            });
        }
    }
}
