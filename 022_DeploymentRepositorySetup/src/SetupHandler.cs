/*
 * Adapts the shared artifact machinery to setup packages. Parsing, comparing and dictionary
 * conversion are forwarded to one static SetupHandlerBare that all instances share; only license
 * extraction uses the instance's environment. GetLicenseAgreement opens a metadata download as a
 * zip archive, maps each LicenseAgreement_ entry to its culture and hands archive and map to a
 * LocalizedStreamTable. ValidateDownload only checks that a download opens as a zip archive.
 */
using Deployment.Common;
using Deployment.Repository.Metadata;
using Deployment.Repository.Setup;
using Deployment.Repository.Setup.Internal;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace Deployment.Repository.Setup {

    public class SetupHandler : IArtifactHandler<SetupKey, SetupVersion> {

        /// <summary>
        /// Shared by every instance and exposed unchanged through the static Bare property for
        /// callers without an environment.
        /// </summary>
        private static readonly SetupHandlerBare s_bare = new SetupHandlerBare();

        private readonly IEnvironment _environment;

        public SetupHandler(IEnvironment environment) {
            // A null environment fails here rather than later, when GetLicenseAgreement reads its
            // FileSystem.
            _environment = environment ?? throw new ArgumentNullException(nameof(environment));
        }

        public IComparer<SetupKey> KeyComparer => s_bare.KeyComparer;

        public IComparer<SetupVersion> VersionComparer => s_bare.VersionComparer;

        public string UrlPart => s_bare.UrlPart;

        public SetupKey GetKeyFromConfigurationString(string s) => s_bare.GetKeyFromConfigurationString(s);

        public SetupKey GetKeyFromDictionary(IDictionary<string, string> dictionary) => s_bare.GetKeyFromDictionary(dictionary);

        public SetupVersion GetVersionFromConfigurationString(string s) => s_bare.GetVersionFromConfigurationString(s);

        public SetupVersion GetVersionFromDictionary(IDictionary<string, string> dictionary) => s_bare.GetVersionFromDictionary(dictionary);

        public void PutKeyIntoDictionary(SetupKey key, IDictionary<string, string> dictionary) => s_bare.PutKeyIntoDictionary(key, dictionary);

        public void PutVersionIntoDictionary(SetupVersion version, IDictionary<string, string> dictionary) => s_bare.PutVersionIntoDictionary(version, dictionary);

        public LocalizedStreamTable GetLicenseAgreement(RepositoryMetadataDownload metadataDownload) {
            if (metadataDownload == null) {
                throw new ArgumentNullException(nameof(metadataDownload));
            }
            try {
                // The archive is not disposed here because it is handed to the returned table;
                // leaveOpen true keeps the download stream open when the archive is closed.
                ZipArchive zipArchive = new ZipArchive(metadataDownload.OpenStream(), ZipArchiveMode.Read, true);
                Dictionary<System.Globalization.CultureInfo, string> stringTableEntries = new Dictionary<System.Globalization.CultureInfo, string>();
                foreach (ZipArchiveEntry entry in zipArchive.Entries) {
                    // The case-sensitive prefix test runs on the full entry path, so only entries
                    // at the archive root are picked up.
                    if (entry.FullName.StartsWith("LicenseAgreement_")) {
                        try {
                            // The culture name is the text after the prefix up to the first dot,
                            // so LicenseAgreement_de-DE.rtf gives de-DE. Names .NET rejects as
                            // cultures are skipped, and a later entry for the same culture
                            // replaces an earlier one.
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(entry.FullName.Substring("LicenseAgreement_".Length).Split('.').First());
                            stringTableEntries[culture] = entry.FullName;
                        }
                        catch (System.Globalization.CultureNotFoundException) {
                            // Ignore
                        }
                    }
                }
                // An archive without any license entry yields null, not an empty table.
                if (stringTableEntries.Any()) {
                    LocalizedStringTable stringTable = new LocalizedStringTable(stringTableEntries);
                    return new LocalizedStreamTable(zipArchive, stringTable, _environment.FileSystem);
                }
                return null;
            }
            catch (Exception e) {
                // Any failure, including a download that is no zip archive, becomes a
                // RepositoryMetadataException carrying the original as inner exception.
                throw new RepositoryMetadataException("Invalid setup metadata download.", e);
            }
        }

        internal void ValidateSetupKeyParts(string product, string generation, string bit, string paramName, out int bitValue) => s_bare.ValidateSetupKeyParts(product, generation, bit, paramName, out bitValue);

        internal void ValidateSetupVersionParts(string patch, string hotfix, string build, string paramName, out int patchValue, out int hotfixValue, out int buildValue) => s_bare.ValidateSetupVersionParts(patch, hotfix, build, paramName, out patchValue, out hotfixValue, out buildValue);

        public static IArtifactHandler<SetupKey, SetupVersion> Bare => s_bare;

        public List<ArtifactBrowseDataCollectionWithSameKey<SetupKey, SetupVersion, ArtifactBrowseData<SetupKey, SetupVersion>>> GetBrowseData(RepositoryBrowseDataDownload download) => s_bare.GetBrowseData(download);

        /// <summary>
        /// Succeeds only if a ZipArchive can be built over the download; any exception is wrapped
        /// in RepositoryDownloadException, and the first opened stream is disposed in all cases by
        /// the finally block.
        /// </summary>
        public void ValidateDownload(RepositoryDownloadBase downloadBase) {
            System.IO.Stream stream = downloadBase.OpenStream();
            try {
                using ZipArchive archive = new ZipArchive(downloadBase.OpenStream(), ZipArchiveMode.Read);
            }
            catch (Exception e) {
                throw new RepositoryDownloadException($"Download of {typeof(RepositoryDownloadBase)} failed", e);
            }
            finally {
                stream.Dispose();
            }
        }

    }

}
