/*
 * Derives a SetupId from a storage key by looking at its file name. Names ending in .exe or
 * .package lose the extension and are tried against six regular-expression formats in a fixed
 * order, the first match winning; .setup.zip objects are instead read from storage and identified
 * by their manifest.json; any other name yields null. Each format method returns null when its
 * pattern fails, which lets Parse chain them with ??. Storage and file system are used only on the
 * zip path.
 */
using Deployment.Common;
using Deployment.Storage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO.Compression;
using System.IO;
using System.IO.Abstractions;

namespace Deployment.Repository.Setup {

    public class SetupIdParser {
        /// <summary>
        /// Not checked for null; without storage, .setup.zip keys yield null instead of being read.
        /// </summary>
        private readonly IStorage _storage;
        /// <summary>
        /// Backs the temporary buffer that holds a downloaded .setup.zip object.
        /// </summary>
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// All patterns ignore case and are anchored at both ends, so a name must fit a whole
        /// format; optional groups that take no part give empty text, which int.TryParse turns into
        /// 0.
        /// </summary>
        private static readonly Regex SetupPrefixStyle = new Regex(@"^Setup_(\D*)V(\d*)(SP\d*)?(Patch(\d*))?(_x64)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex NiceStyleOlderVersions = new Regex(@"^(\D*)(64)?\s(\d*)\.(\d*)\.(\d*)\.(\d*)(\sBuild (\d*))?(\s(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex NiceStyleNewerVersions = new Regex(@"^(\D*)(64)?\s(\d{4})(\.(\d*))?(\.(\d*))?(\sBuild (\d*))?(\s(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex HotfixStyleOlderVersions = new Regex(@"^(.*)_((\d*)\.(\d*))(SP\d*)?(Patch(\d*))?(Hotfix(\d*))?(-(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex HotfixStyleNewerVersions = new Regex(@"^(.*)_(\d{4})(\.(\d*))?(\.(\d*))?(Patch(\d*))?(Hotfix(\d*))?(-(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex InstallerStyle = new Regex(@"^(\D*)(64)?\s(\d+)\.(\d+)\.(\d+)(\.\S*)?(\sBuild\s(\d+))?(\s.*)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public SetupIdParser(IStorage storage, IFileSystem fileSystem) {
            _storage = storage;
            _fileSystem = fileSystem;
        }

        public SetupId Parse(string storageKey) {
            if (storageKey == null) {
                throw new ArgumentNullException(nameof(storageKey));
            }
            // Only the part after the last slash is examined; a key without slashes is used whole.
            string spec = storageKey.Split('/').Last();
            // These suffix tests are case-sensitive, so a name ending in .EXE reaches the null
            // return.
            if (spec.EndsWith(".exe")) {
                spec = spec.Substring(0, spec.Length - 4);
            }
            else if (spec.EndsWith(".package")) {
                spec = spec.Substring(0, spec.Length - 8);
            }
            else if (spec.EndsWith(".setup.zip")) {
                // The full storage key is passed, not the trimmed name, because the object itself
                // has to be fetched.
                return ParseOemStyle(storageKey);
            }
            else {
                return null;
            }
            // Order matters where patterns overlap: the four-digit formats come first, so
            // Tool_2021.3 is read as generation 2021 with patch 3 rather than as generation 2021.3
            // by the older hotfix format.
            SetupId id =
                ParseNiceStyleNewerVersions(spec) ??
                ParseNiceStyleOlderVersions(spec) ??
                ParseHotfixStyleNewerVersions(spec) ??
                ParseHotfixStyleOlderVersions(spec) ??
                ParseSetupPrefixStyle(spec) ??
                ParseInstallerStyle(spec);
            return id;
        }

        /// <summary>
        /// Reads the whole object into a temporary stream, opens it as a zip archive and builds the
        /// identifier from its manifest.json.
        /// </summary>
        private SetupId ParseOemStyle(string spec) {
            if (_storage == null) {
                return null;
            }

            using StorageObjectContent manifestContent = _storage.GetObjectContentAsync(spec).Result;

            using StorageObjectContent content = _storage.GetObjectContentAsync(spec).Result;

            using TemporaryStream buffer = new TemporaryStream(_fileSystem);
            content.Stream.CopyTo(buffer);

            // CopyTo leaves the buffer at its end; rewinding lets the archive read it from the
            // start.
            buffer.Position = 0;

            using ZipArchive archive = new(buffer);
            // Compares the entry name alone, ordinally and case-sensitively, so a manifest.json
            // inside a folder also counts and the first one listed wins.
            ZipArchiveEntry zipArchiveEntry = archive.Entries.FirstOrDefault(r => r.Name.Equals("manifest.json"));
            // A package without a manifest yields no identifier rather than an exception.
            if (zipArchiveEntry == null) {
                return null;
            }

            String json = "";
            using (var stream = zipArchiveEntry.Open()) {
                using (StreamReader streamReader = new StreamReader(stream)) {
                    json = streamReader.ReadToEnd();
                }
            }

            SetupIdOemManifest manifestData = JsonConvert.DeserializeObject<SetupIdOemManifest>(json);

            // OemSetupId, SetupInformation and Version are dereferenced without null checks, so a
            // manifest missing any of them throws here instead of returning null.
            return new SetupId(
                new SetupKey() {
                    Bit = manifestData.OemSetupId.SetupInformation.Bit,
                    Generation = manifestData.OemSetupId.SetupInformation.Generation,
                    Product = manifestData.OemSetupId.SetupInformation.Product
                },
                new SetupVersion() {
                    Patch = manifestData.OemSetupId.SetupInformation.Version.Patch,
                    Annotation = manifestData.OemSetupId.SetupInformation.Version.Annotation,
                    Build = manifestData.OemSetupId.SetupInformation.Version.Build,
                    Hotfix = manifestData.OemSetupId.SetupInformation.Version.Hotfix
                }
            );
        }

        private SetupId ParseSetupPrefixStyle(string spec) {
            // Setup_<Product>V<NNNN>[SP<SP>][Patch<Patch>][_x64]
            Match m = SetupPrefixStyle.Match(spec);
            if (m.Success) {
                string spString = m.Groups[2].Value;
                if (spString == "35") {
                    spString = "3.5";
                }
                // Example: Setup_ToolV35SP1Patch2_x64 gives product Tool, generation 3.5 SP1 and
                // patch 2; with no SP part the trailing space is trimmed. Hotfix, build and
                // annotation stay unset.
                SetupKey key = new SetupKey() {
                    Product = m.Groups[1].Value,
                    Generation = $"{spString} {m.Groups[3]}".Trim()
                };
                // Only the _x64 suffix marks 64 bit; without it 32 is assumed.
                key.Bit = m.Groups[6].Length > 0 ? 64 : 32;
                // Missing patch digits leave patch at 0.
                _ = int.TryParse(m.Groups[5].Value, out int patch);
                SetupVersion version = new SetupVersion() {
                    Patch = patch
                };
                SetupId id = new SetupId(key, version);
                return id;
            }
            return null;
        }

        private SetupId ParseNiceStyleOlderVersions(string spec) {
            // <Product>[ <64>] <Major>.<Minor>.<Patch>[.<Hotfix>][ Build <Build>][ <Annotation>]
            Match m = NiceStyleOlderVersions.Match(spec);
            if (m.Success) {
                SetupKey key = new SetupKey() {
                    Product = m.Groups[1].Value.Trim(),
                    Generation = $"{m.Groups[3]}.{m.Groups[4]} SP{m.Groups[5]}"
                };
                key.Bit = m.Groups[2].Length > 0 ? 64 : 32;
                _ = int.TryParse(m.Groups[6].Value, out int hotfix);
                _ = int.TryParse(m.Groups[8].Value, out int build);
                // The fourth number packs patch and hotfix into its tens and units: 42 gives patch
                // 4 and hotfix 2, 123 gives patch 12 and hotfix 3, a lone 4 gives patch 0 and
                // hotfix 4.
                SetupVersion version = new SetupVersion() {
                    // The "Major" in "Build Monitor" is actually the Patch Level and
                    // the "Minor" in "Build Monitor" is actually the Hotfix.
                    Patch = hotfix / 10,
                    Hotfix = hotfix % 10,
                    Build = build,
                    Annotation = m.Groups[10].Length > 0 ? m.Groups[10].Value : null
                };
                SetupId id = new SetupId(key, version);
                return id;
            }
            return null;
        }

        private SetupId ParseNiceStyleNewerVersions(string spec) {
            // <Product>[ <64>] <Year>.<Patch>.<Hotfix>[ Build <Build>][ <Annotation>]
            Match m = NiceStyleNewerVersions.Match(spec);
            if (m.Success) {
                // Example: Tool 2021.3.1 Build 120 Beta gives generation 2021, patch 3, hotfix 1,
                // build 120 and annotation Beta; leaving out .1 or the build part gives 0 for that
                // value.
                SetupKey key = new SetupKey() {
                    Product = m.Groups[1].Value.Trim(),
                    Generation = m.Groups[3].Value
                };
                key.Bit = m.Groups[2].Length > 0 ? 64 : 32;
                _ = int.TryParse(m.Groups[5].Value, out int patch);
                _ = int.TryParse(m.Groups[7].Value, out int hotfix);
                _ = int.TryParse(m.Groups[9].Value, out int build);
                SetupVersion version = new SetupVersion() {
                    Patch = patch,
                    Hotfix = hotfix,
                    Build = build,
                    Annotation = m.Groups[11].Length > 0 ? m.Groups[11].Value : null
                };
                SetupId id = new SetupId(key, version);
                return id;
            }
            return null;
        }

        private SetupId ParseHotfixStyleOlderVersions(string spec) {
            // <Product>_<Major>.<Minor>[SP<SP>][Patch<Patch>][Hotfix<Hotfix>][-<Annotation>]
            Match m = HotfixStyleOlderVersions.Match(spec);
            if (m.Success) {
                SetupKey key = new SetupKey();
                key.Product = m.Groups[1].Value;
                // Example: Tool_8.1SP2Patch3Hotfix4-beta gives product Tool, generation 8.1 SP2,
                // patch 3, hotfix 4 and annotation beta; without SP the trailing space is trimmed
                // to 8.1.
                key.Generation = $"{m.Groups[2]} {m.Groups[5]}".Trim();
                // These names carry no bitness marker, so 32 is always assumed, and build stays
                // unset.
                key.Bit = 32;
                _ = int.TryParse(m.Groups[7].Value, out int patch);
                _ = int.TryParse(m.Groups[9].Value, out int hotfix);
                SetupVersion version = new SetupVersion() {
                    Patch = patch,
                    Hotfix = hotfix,
                    Annotation = m.Groups[11].Length > 0 ? m.Groups[11].Value : null
                };
                SetupId id = new SetupId(key, version);
                return id;
            }
            return null;
        }

        private SetupId ParseHotfixStyleNewerVersions(string spec) {
            // <Product>_<Year>[.<Patch>[.<Hotfix>]][Patch<Patch>][Hotfix<Hotfix>][-<Annotation>]
            Match m = HotfixStyleNewerVersions.Match(spec);
            if (m.Success) {
                SetupKey key = new SetupKey();
                key.Product = m.Groups[1].Value;
                // The generation is just the four-digit number after the underscore.
                key.Generation = m.Groups[2].Value;
                key.Bit = 32;
                int patch;
                // The dotted form takes precedence: Tool_2021.3.1 gives patch 3 and hotfix 1,
                // Tool_2021Patch3Hotfix1 reaches the same values through the named groups, and
                // with neither present the value is 0.
                if (m.Groups[4].Length > 0) {
                    _ = int.TryParse(m.Groups[4].Value, out patch);
                }
                else {
                    _ = int.TryParse(m.Groups[8].Value, out patch);
                }
                int hotfix;
                if (m.Groups[6].Length > 0) {
                    _ = int.TryParse(m.Groups[6].Value, out hotfix);
                }
                else {
                    _ = int.TryParse(m.Groups[10].Value, out hotfix);
                }
                SetupVersion version = new SetupVersion() {
                    Patch = patch,
                    Hotfix = hotfix,
                    Annotation = m.Groups[12].Length > 0 ? m.Groups[12].Value : null
                };
                SetupId id = new SetupId(key, version);
                return id;
            }
            return null;
        }

        private SetupId ParseInstallerStyle(string spec) {
            // <Product>[ <64>] <Generation>.<Patch>.<Hotfix>[.<Annotation1>][ Build <Build>][ <Annotation2>]
            Match m = InstallerStyle.Match(spec);
            if (m.Success) {
                SetupKey key = new SetupKey() {
                    Product = m.Groups[1].Value,
                    Generation = m.Groups[3].Value
                };
                // 64 must sit directly before the space that precedes the version.
                key.Bit = m.Groups[2].Value == "64" ? 64 : 32;
                _ = int.TryParse(m.Groups[4].Value, out int patch);
                _ = int.TryParse(m.Groups[5].Value, out int hotfix);
                _ = int.TryParse(m.Groups[8].Value, out int build);
                // The optional dotted fourth part loses its dot and becomes annotation1; text
                // after the build becomes annotation2.
                string annotation1 = m.Groups[6].Value.Trim().TrimStart('.').Trim();
                string annotation2 = m.Groups[9].Value.Trim();
                string annotation;
                // Example: Tool 5.2.1.beta Build 9 Preview gives generation 5, patch 2, hotfix 1,
                // build 9 and annotation Preview (beta); a single present part is used alone, and
                // with neither the annotation is null.
                if (annotation2.Length > 0 && annotation1.Length > 0) {
                    annotation = annotation2 + " (" + annotation1 + ")";
                }
                else if (annotation2.Length > 0) {
                    annotation = annotation2;
                }
                else if (annotation1.Length > 0) {
                    annotation = annotation1;
                }
                else {
                    annotation = null;
                }
                SetupVersion version = new SetupVersion() {
                    Patch = patch,
                    Hotfix = hotfix,
                    Build = build,
                    Annotation = annotation
                };
                SetupId id = new SetupId(key, version);
                return id;
            }
            return null;
        }

    }

}
