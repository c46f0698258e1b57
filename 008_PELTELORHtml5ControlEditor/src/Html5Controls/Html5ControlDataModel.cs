// The data of an HTML5 control definition, with the localization table of its own texts.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.VisualElemRepository.Html5Controls
{
    public class Html5ControlDataModel : IHtml5ControlDataModel
    {
        public string Name { get; set; } = string.Empty;

        public string Company { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public string VersionString { get; set; } = "1.0.0.0";

        public string Image { get; set; } = string.Empty;

        public IToolboxCategoryItems Category { get; } = new ToolboxCategoryItems();

        public IEnumerable<string> AdditionalFiles { get; set; } = new List<string>();

        public bool ReadOnly { get; set; }

        public bool Modified { get; private set; }

        /// <summary>
        /// The translations of the control's own texts, by the text as key.
        /// </summary>
        public Dictionary<string, string> LocalizationTable { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Raised when the model is marked modified.
        /// </summary>
        public event EventHandler Changed;

        public void SetModified(bool bModified)
        {
            Modified = bModified;
            if (bModified)
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void UpdateLocalizationTableKey(string stOldKey, string stNewKey)
        {
            LocalizationTable.TryGetValue(stOldKey, out string stTranslation);
            LocalizationTable.Remove(stOldKey);
            if (!string.IsNullOrEmpty(stNewKey))
            {
                LocalizationTable[stNewKey] = stTranslation ?? string.Empty;
            }
        }
    }
}
