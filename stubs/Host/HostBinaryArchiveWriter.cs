// Stand-in for the host IDE platform: the binary archive writer: an archivable object writes its tagged
// values, nested archivables and lists; any other value is written as its text.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3C1F6B0E-8D27-4A5E-9F41-0B7D2E6A9C15}")]
    public class HostBinaryArchiveWriter : IArchiveWriter
    {
        private BinaryWriter writer;

        internal ICollection<string> IgnoredTags { get; set; }

        public void Initialize(Stream stream)
        {
            writer = new BinaryWriter(stream);
        }

        public void Save(object value)
        {
            if (value is IArchivable archivable)
            {
                writer.Write(value.GetType().FullName);
                archivable.Archive(this);
            }
            else if (value is IEnumerable list && !(value is string))
            {
                foreach (object item in list)
                {
                    Save(item);
                }
            }
            else
            {
                writer.Write(value?.ToString() ?? string.Empty);
            }
            writer.Flush();
        }

        public void Write(string stTag, object value)
        {
            if (IgnoredTags != null && IgnoredTags.Contains(stTag))
            {
                return;
            }
            writer.Write(stTag);
            Save(value);
        }
    }
}
