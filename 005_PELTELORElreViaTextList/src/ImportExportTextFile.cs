using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.TextList.Properties;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.TextList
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
