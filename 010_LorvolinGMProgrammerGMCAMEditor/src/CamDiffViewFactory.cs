/*
 * Supplies a project-compare diff viewer for IGMCAMObject objects by reusing the environment's
 * generic diff view and feeding it both sides through a CamDiffContentProvider.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectCompare;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using System;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    [TypeGuid("{78527D86-2692-4979-AF21-EB60A441039C}")]
    public class CamDiffViewFactory : IEmbeddedDiffViewerFactory
    {

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            if (! (objectType != null && typeof(IGMCAMObject).IsAssignableFrom(objectType)))
                return false;

            // A null array counts as having no embedded objects and is accepted, while any
            // non-empty array is rejected.
            if (embeddedObjectTypes != null)
                return embeddedObjectTypes.Length == 0;

            return true;
        }

        public IEmbeddedDiffViewer Create(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid, bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, string stLeftLabel, string stRightLabel)
        {
            var ret = APEnvironment.CreateGenericDiffView();

            // The provider gets only the project handles and object GUIDs, while the ignore flags
            // and side labels go to the view itself.
            ret.Initialize(new CamDiffContentProvider(nLeftProjectHandle, leftObjectGuid, nRightProjectHandle, rightObjectGuid), bIgnoreWhitespace, bIgnoreComments, bIgnoreProperties, stLeftLabel, stRightLabel);

            return ret;
        }
    }
}
