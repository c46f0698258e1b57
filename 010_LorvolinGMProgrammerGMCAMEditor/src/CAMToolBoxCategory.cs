using _3S.ElreVia.ToolBox;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// The tool box group of the cam editor's tools; one instance serves all of them.
    /// </summary>
    public class CAMToolBoxCategory : IToolBoxCategory
    {
        public static readonly CAMToolBoxCategory Singleton = new CAMToolBoxCategory();

        private CAMToolBoxCategory()
        {
        }
    }
}
