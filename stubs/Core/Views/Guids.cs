// Stand-in for the host IDE platform: the ids of the standard edit commands and of the host's tool box and property views.
using System;

namespace _3S.ElreVia.Core.Views
{
    public static class Guids
    {
        public static readonly Guid EditUndo = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E01}");

        public static readonly Guid EditRedo = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E02}");

        public static readonly Guid EditDelete = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E03}");

        public static readonly Guid ToolBoxViewFactory = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E04}");

        public static readonly Guid PropertyViewFactory = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E05}");
    }
}
