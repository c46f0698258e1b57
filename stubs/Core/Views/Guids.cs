// Stand-in for the host IDE platform: the ids of the standard edit commands and of the host's tool box and property views.
using System;

namespace _3S.ElreVia.Core.Views
{
    public static class Guids
    {
        public static readonly Guid EditUndo = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E01}");

        public static readonly Guid EditRedo = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E02}");

        public static readonly Guid EditDelete = new Guid("{81CF712F-3974-4433-9A54-167DFF2C94BB}");

        public static readonly Guid EditCut = new Guid("{AF37C973-ED04-483F-9843-35070FB39470}");

        public static readonly Guid EditCopy = new Guid("{D52D5E39-7A8C-42AF-BF80-158ACCDAFC44}");

        public static readonly Guid EditPaste = new Guid("{962F7DA9-D65B-43D9-909A-4E7C748C4A3A}");

        public static readonly Guid ToolBoxViewFactory = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E04}");

        public static readonly Guid PropertyViewFactory = new Guid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E05}");
    }
}
