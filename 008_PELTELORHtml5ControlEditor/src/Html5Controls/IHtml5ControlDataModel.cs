// The data of an HTML5 control definition.
using System.Collections.Generic;

namespace _3S.ElreVia.VisualElemRepository.Html5Controls
{
    /// <summary>
    /// Category has no setter; a change of category goes to the selected item of the returned
    /// object.
    /// </summary>
    public interface IHtml5ControlDataModel
    {
        string Name { get; set; }

        string Company { get; set; }

        string Description { get; set; }

        string VersionString { get; set; }

        string Image { get; set; }

        IToolboxCategoryItems Category { get; }

        IEnumerable<string> AdditionalFiles { get; set; }

        bool ReadOnly { get; }

        void SetModified(bool bModified);

        void UpdateLocalizationTableKey(string stOldKey, string stNewKey);
    }
}
