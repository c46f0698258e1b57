// The toolbox categories an HTML5 control can be put in.

namespace _3S.ElreVia.VisualElemRepository.Html5Controls
{
    public interface IToolboxCategoryItems
    {
        string SelectedItem { get; set; }

        bool IsCustomItem { get; }
    }
}
