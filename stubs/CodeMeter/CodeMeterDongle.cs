// Stand-in for the host IDE platform: the licence dongle search; this machine has no dongle and no licence server, so nothing is ever found.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.CodeMeter
{
    public sealed class CodeMeterDongle : IDisposable
    {
        private CodeMeterDongle()
        {
        }

        public static CodeMeterDongle FindByProductCode(IList<uint> productItems, uint featureItem, bool allowNetwork, bool allowLocalOnly)
        {
            throw new InvalidOperationException("No licence container found.");
        }

        public void Dispose()
        {
        }
    }
}
