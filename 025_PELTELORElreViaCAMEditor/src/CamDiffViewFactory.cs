/*
 * Lets the project-compare tool show differences between two CAM objects. The factory first says
 * whether it can handle an object type. If it can, it builds a generic diff view fed by a content
 * provider that locates the left and right objects by project handle and GUID.
 */
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.CAMObject;

namespace _3S.ElreVia.CAMEditor
{
    [TypeGuid("{7BA692C9-F141-4BB1-B3C5-E32D0BB1537D}")]
    public class CamDiffViewFactory : IEmbeddedDiffViewerFactory
    {
        /// <summary>
        /// Only types that implement ICAMObject qualify, and only when no embedded object types are
        /// requested. A null type is refused rather than causing an exception.
        /// </summary>
        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            // Check if object type is a CAM object and no embedded objects are handled
            return objectType != null 
                && typeof(ICAMObject).IsAssignableFrom(objectType)
                && (embeddedObjectTypes == null || embeddedObjectTypes.Length == 0);
        }

        /// <summary>
        /// The ignore flags and labels go straight to the viewer, while the provider receives only
        /// the handles and GUIDs.
        /// </summary>
        public IEmbeddedDiffViewer Create(int nLeftProjectHandle, Guid leftObjectGuid, 
            int nRightProjectHandle, Guid rightObjectGuid, 
            bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, 
            string stLeftLabel, string stRightLabel)
        {
            // Create the diff viewer            
            IDiffGenericViewer viewer = APEnvironment.CreateGenericDiffView();

            // create the content provider           
            CamDiffContentProvider provider = new CamDiffContentProvider(nLeftProjectHandle, leftObjectGuid, 
                nRightProjectHandle, rightObjectGuid);      

            // initialize diff viewer
            viewer.Initialize(provider, 
                bIgnoreWhitespace, bIgnoreComments, bIgnoreProperties, 
                stLeftLabel, stRightLabel
            );

            return viewer;
        }
    }
}
