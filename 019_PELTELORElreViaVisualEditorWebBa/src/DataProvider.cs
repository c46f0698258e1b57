using System.Collections.Generic;
using System.Runtime.InteropServices;

using _3S.ElreVia.Utilities;
using _3S.ElreVia.VisualObject;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    /// <summary>
    /// Host object the page asks for data; it knows which visualization each frame element shows.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DataProvider
    {
        private readonly WebBasedEditor _editor;
        private readonly Dictionary<int, IVisualObject> _frameVisus = new Dictionary<int, IVisualObject>();

        internal DataProvider(WebBasedEditor editor)
        {
            Guard.NotNull(editor, nameof(editor));
            _editor = editor;
        }

        internal void AddVisualObject(IVisualObject visu, int nFrameElemId)
        {
            _frameVisus[nFrameElemId] = visu;
        }
    }
}
