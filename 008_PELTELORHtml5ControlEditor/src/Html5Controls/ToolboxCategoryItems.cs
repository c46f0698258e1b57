// The toolbox categories of the visualization editor; a category that is not one of them is the control's own (custom) one.
using System;
using System.Linq;

namespace _3S.ElreVia.VisualElemRepository.Html5Controls
{
    public class ToolboxCategoryItems : IToolboxCategoryItems
    {
        public static readonly string[] StandardItems = { "Basic", "Common controls", "Indicators", "Special controls" };

        public string SelectedItem { get; set; } = StandardItems[0];

        public bool IsCustomItem => !string.IsNullOrEmpty(SelectedItem) && !StandardItems.Contains(SelectedItem, StringComparer.OrdinalIgnoreCase);
    }
}
