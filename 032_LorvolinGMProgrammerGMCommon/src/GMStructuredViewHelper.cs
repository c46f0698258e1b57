/*
 * Static lookups into a project's structured view, fetched through the device navigator factory
 * GUID, plus checks on where a node sits in that tree. Node lookups return null on an empty GUID,
 * a missing primary project or a missing view. The parent, ancestor and default-object checks
 * resolve nodes to meta objects and compare them with GMObjectsHelper.CheckDefaultObject.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace Lorvolin.GMProgrammer.GMCommon
{
    public class GMStructuredViewHelper
    {
        public static IStructuredView GetStructuredView()
        {
            var prj = SystemInstances.Engine.Projects.PrimaryProject;
            return prj != null ? GetStructuredView(prj.Handle) : null;
        }

        public static IStructuredView GetStructuredView(int handle)
        {
            return SystemInstances.ObjectMgr.GetStructuredView(handle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
        }

        public static ISVNode GetSelectedNode()
        {
            var prj = SystemInstances.Engine.Projects.PrimaryProject;
            // Returns a node only when exactly one is selected; no selection or a multiple
            // selection gives null.
            if (prj != null && prj.SelectedSVNodes.Length == 1)
            {
                return prj.SelectedSVNodes[0];
            }
            return null;
        }

        public static ISVNode GetNode(System.Guid id)
        {
            // An empty GUID returns null before any view lookup.
            if (id == System.Guid.Empty)
            {
                return null;
            }
            var view = GetStructuredView();
            return view?.GetNode(id);
        }

        public static ISVNode GetNode(int handle, System.Guid id)
        {
            if (id == System.Guid.Empty)
            {
                return null;
            }
            var view = GetStructuredView(handle);
            return view?.GetNode(id);
        }

        public static ISVNode GetNode(SpecifiedObject specified)
        {
            var metaObject = GMObjectsHelper.GetMetaObject(specified);
            // Resolves through the primary project's view, not through a given handle.
            return metaObject != null ? GetNode(metaObject.ObjectGuid) : null;
        }

        public static bool IsParent(ISVNode node, SpecifiedObject parentObject)
        {
            // Checks only the immediate parent, loading its meta object from the project handle
            // and GUID the parent node carries.
            var parentNode = node?.Parent;
            if (parentNode != null)
            {
                var parentMetaObject = GMObjectsHelper.GetMetaObject(parentNode.ProjectHandle, parentNode.ObjectGuid);
                return GMObjectsHelper.CheckDefaultObject(parentMetaObject, parentObject);
            }
            return false;
        }

        public static bool IsAncestor(ISVNode node, SpecifiedObject ancestorObject)
        {
            // Starts at the node itself, so a matching node counts as its own ancestor, then
            // follows Parent links up to the root.
            for (var nd = node; nd != null; nd = nd.Parent)
            {
                var metaObject = nd.GetObjectToRead();
                if (GMObjectsHelper.CheckDefaultObject(metaObject, ancestorObject))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool CheckDefaultObject(ISVNode node)
        {
            if (node != null)
            {
                var metaObject = GMObjectsHelper.GetMetaObject(node.ProjectHandle, node.ObjectGuid);
                return GMObjectsHelper.CheckDefaultObject(metaObject);
            }
            return false;
        }

        public static bool CheckDefaultObject(ISVNode node, SpecifiedObject specified)
        {
            if (node != null)
            {
                var metaObject = GMObjectsHelper.GetMetaObject(node.ProjectHandle, node.ObjectGuid);
                return GMObjectsHelper.CheckDefaultObject(metaObject, specified);
            }
            return false;
        }

        public static bool CheckDefaultFolder(ISVNode node)
        {
            // A folder counts only when its parent is the TaskConfig default object and its stub
            // name is one of the three fixed folder names.
            if (GMObjectsHelper.CheckDefaultObject(node?.Parent?.GetObjectToRead(), SpecifiedObject.TaskConfig))
            {
                if (node.GetMetaObjectStub().Name == "1_Motion" || node.GetMetaObjectStub().Name == "2_User" || node.GetMetaObjectStub().Name == "3_System")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
