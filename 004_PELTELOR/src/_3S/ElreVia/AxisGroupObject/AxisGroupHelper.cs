/*
 * Exposes the bus-task lookup for an axis group through IAxisGroupHelper by calling
 * LanguageModel.DetermineBusTask with a new, empty message list; anything collected into that list
 * is not returned to the caller.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Compiler;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.AxisGroupObject
{
    [TypeGuid("{576D6C5A-8127-493F-A77A-96CCDA3DB64C}")]
    internal class AxisGroupHelper : IAxisGroupHelper
    {
        public Guid DetermineBusTask(IAxisGroupObject ag)
        {
            return LanguageModel.DetermineBusTask(ag, new List<Msg>());
        }
    }
}
