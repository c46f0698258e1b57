// Stand-in for the host IDE platform: Smart Coding > Insert Box of the ladder editor; the IDE's editors are not rebuilt, so it is never available and inserts nothing.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{4587959C-80F3-4C50-817E-AB8FEACA1B97}")]
    public class HostInsertBoxCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostSmartCodingCategory)).Guid;

        public string Name => "Insert Box";

        public string Description => "Inserts a box into the ladder network.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => false;

        public string[] BatchCommand => new[] { "smartcoding", "insertbox" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
        }

        public bool IsVisible(bool bContextMenu)
        {
            return false;
        }
    }
}
