using System;
using System.Collections.Generic;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Compiler;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Utilities;
using PELTELOR.ElreVia.Core.Projects;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Online;

namespace PELTELOR.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Resolves the bus task for an axis group on behalf of callers that do not collect
    /// diagnostics.
    /// </summary>
    [TypeGuid("{576D6C5A-8127-493F-A77A-96CCDA3DB64C}")]
    internal class AxisGroupHelper : IAxisGroupHelper
    {
        public Guid DetermineBusTask(IAxisGroupObject ag)
        {
            // Messages produced while determining the task go into a throwaway list and are never
            // reported.
            return LanguageModel.DetermineBusTask(ag, new List<Msg>());
        }
    }
}
