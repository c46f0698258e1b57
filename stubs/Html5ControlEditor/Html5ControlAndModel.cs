// Stand-in for the host IDE platform: an HTML5 control definition opened in the editor tool.

namespace _3S.ElreVia.Html5ControlEditor
{
    public class Html5ControlAndModel
    {
        private Html5ControlAndModel(string stPath)
        {
            Path = stPath;
        }

        public string Path { get; }

        public static Html5ControlAndModel CreateNew(string stPath)
        {
            return new Html5ControlAndModel(stPath);
        }
    }
}
