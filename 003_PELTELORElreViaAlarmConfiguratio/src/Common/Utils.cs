using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common
{
    internal static class Utils
    {
        /// <summary>An icon embedded under Common/Resources, by its file name without extension.</summary>
        internal static Icon GetIcon(string stName)
        {
            // The resource name must match exactly, for example "Foo" looks up
            // _3S.ElreVia.AlarmConfigurationEditors.Resources.Foo.ico.
            using (var stream = typeof(Utils).Assembly.GetManifestResourceStream(string.Format("_3S.ElreVia.AlarmConfigurationEditors.Resources.{0}.ico", stName)))
            {
                // Returns null when no such resource exists, so callers must allow a missing icon.
                return stream == null ? null : new Icon(stream);
            }
        }

        internal static Guid GetTypeGuid(Type type)
        {
            return TypeGuidAttribute.FromType(type).Guid;
        }
    }
}
