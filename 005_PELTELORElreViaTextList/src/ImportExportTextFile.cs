using PELTELOR.ElreVia.Componentmodel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.TextList.Properties;
using PELTELOR.ElreVia.LanguageModelUtilities;
using PELTELOR.ElreVia.Core.Messages;
using PELTELOR.ElreVia.Core.LanguageModel;

namespace PELTELOR.ElreVia.TextList
{
    /// <summary>
    /// Weist einem Textlistobjekt einen Wert zu.
    /// </summary>
    /// <param name="rmo">Textlistobjekt.</param>
    /// <param name="value">Zuzuweisender Wert.</param>
    internal delegate void AssignmentDelegate(ITextListObject rmo, object value);

    #region enum ImportExportTypes
    /// <summary>
    /// Typen für den Im-/Export.
    /// </summary>
    public enum ImportExportTypes : uint
    {
        /// <summary>
        /// Values are fixed and explicit because the type is public and uint-based; renumbering
        /// would change what stored or exchanged values mean.
        /// </summary>
        Import = 0,
        ImportReplacementFile = 1,
        Export = 2,
        ExportOnlyDifferences = 3
    }
    #endregion
}
