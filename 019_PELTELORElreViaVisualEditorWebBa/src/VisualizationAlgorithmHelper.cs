using System;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualEditor.WebBased;
using _3S.ElreVia.VisualObject;

namespace _3S.ElreVia.VisualEditor
{
    /// <summary>
    /// Finds a visualization of the project by its name.
    /// </summary>
    internal class VisualizationAlgorithmHelper
    {
        internal bool FindVisualization(string stName, int nProjectHandle, out int nContainerId, out Guid objGuid)
        {
            // Only the first object with this name that is a visual object is taken; objects of
            // other kinds sharing the name are skipped.
            foreach (Guid guid in APEnvironment.ObjectMgr.GetAllObjects(nProjectHandle, stName))
            {
                if (APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, guid).Object is IVisualObject)
                {
                    nContainerId = nProjectHandle;
                    objGuid = guid;
                    return true;
                }
            }

            // With no match the outputs are -1 and Guid.Empty, so callers must check the return
            // value.
            nContainerId = -1;
            objGuid = Guid.Empty;
            return false;
        }
    }
}
