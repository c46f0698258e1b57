using System;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.TextList.SyncDownload
{
    /// <summary>
    /// Hilfsmethoden für den Textlist-Download.
    /// </summary>
    internal static class TextListDownloadUtilities
    {
        internal const string TextListFileExtension = ".txt";

        /// <summary>
        /// Vertauscht ID und Standardtext jeder Zeile.
        /// </summary>
        internal static void SwitchIdAndDefaultValues(ITextListObject textList)
        {
            // Works in place on the rows, so calling it twice restores the original list.
            for (int iLine = 0; iLine < textList.Count; iLine++)
            {
                ITextListRow row = textList.GetTextListRowAt(iLine);
                string stId = row.ID;
                row.ID = row.Default;
                row.Default = stId;
            }
        }

        /// <summary>
        /// Liefert den Dateinamen der Textliste: [Namespace.]Name.txt
        /// </summary>
        internal static string GetTextListPath(ITextListObject textList, string stTextListName, string stNameSpace)
        {
            // Only a null name falls back to the meta object's name. For example, namespace "Lib"
            // and name "Errors" give "Lib.Errors.txt".
            string stName = stTextListName ?? textList.MetaObject.Name;
            if (!string.IsNullOrEmpty(stNameSpace))
                stName = stNameSpace + "." + stName;
            return stName + TextListFileExtension;
        }

        /// <summary>
        /// Liefert Compile-Utilities, globalen Scope und Signatur der Textliste in der Applikation.
        /// </summary>
        internal static bool GetCompileUtilities(string stTextListName, Guid gdApplication, out ICompileUtilities compileUtilities, out IScope scGlobal, out ISignature sig)
        {
            // When this returns false, compileUtilities may still be set while scGlobal and sig
            // are null, so callers must check the result first.
            compileUtilities = APEnvironment.CreateCompileUtilities();
            scGlobal = null;
            sig = null;
            if (compileUtilities == null)
                return false;

            IPreCompileContext context = APEnvironment.LanguageModelMgr.GetPrecompileContext(gdApplication);
            if (context == null)
                return false;

            // Takes the first signature whose name matches, ignoring case.
            sig = Array.Find(context.AllSignatures, s => string.Equals(s.Name, stTextListName, StringComparison.OrdinalIgnoreCase));
            if (sig == null)
                return false;

            scGlobal = compileUtilities.CreateGlobalScope(gdApplication);
            // True only when the utilities, the context, the signature and the global scope were
            // all found.
            return scGlobal != null;
        }
    }
}
