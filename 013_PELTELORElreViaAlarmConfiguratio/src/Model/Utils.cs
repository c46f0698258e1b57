using System.Collections.Generic;
using System.Xml;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Pieces of generated IEC code that every alarm code generator writes: attributes, position and
    /// error pragmas, method bodies.
    /// </summary>
    internal static class Utils
    {
        private static readonly IEditorPositionCalculator s_editorPositionCalculator = new EditorPositionCalculator();

        internal static IEditorPositionCalculator EditorPositionCalculator
        {
            get { return s_editorPositionCalculator; }
        }

        internal static string AttributeGenerated
        {
            get { return "{attribute 'generated'}"; }
        }

        internal static string AttributeNoPrecompileChecks
        {
            get { return Attribute(CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS); }
        }

        internal static string AttributeCompileAlways
        {
            get { return Attribute("compile_always"); }
        }

        internal static string AttributeHide
        {
            get { return Attribute(CompileAttributes.ATTRIBUTE_HIDE); }
        }

        internal static string AttributeAllowAddRemoveSignature
        {
            get { return Attribute("allow_add_remove_signature"); }
        }

        /// <summary>
        /// The generated attribute with signature flags that the compiler adds to the block.
        /// </summary>
        internal static string AttributeGeneratedAddFlags(SignatureFlag flags)
        {
            return AttributeGenerated + string.Format("{{attribute '{0}' := '{1}'}}", CompileAttributes.ATTRIBUTE_SIGNATURE_FLAG, (long)flags);
        }

        internal static string GetErrorPositionPragma(EditorPosition position)
        {
            return string.Format("{{p {0} }}", (long)position);
        }

        /// <summary>
        /// Points at a property of an alarm: the row is the hash code of the alarm's ID, the column
        /// the property.
        /// </summary>
        internal static string GetErrorPositionPragma(IAlarm alarm, AlarmProperty property)
        {
            int iRow = alarm.ID == null ? 0 : alarm.ID.GetHashCode();
            return GetErrorPositionPragma(EditorPositionCalculator.CalculateEditorPosition(EmbeddedSubelement.AlarmTypeValue, iRow, (byte)property));
        }

        internal static string GetCompileErrorPragma(string stMessage)
        {
            return string.Format("{{error '{0}' show_compile}}", stMessage.Replace("'", "$'"));
        }

        /// <summary>
        /// Writes the body of a method and keeps its lines as one code table.
        /// </summary>
        internal static void AddMethodImplementation(string stImplementation, XmlTextWriter xmlwriter, List<List<string>> codeTables)
        {
            xmlwriter.WriteStartElement("body");
            xmlwriter.WriteString(stImplementation);
            xmlwriter.WriteEndElement();
            codeTables.Add(new List<string>(stImplementation.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None)));
        }

        private static string Attribute(string stName)
        {
            return string.Format("{{attribute '{0}'}}", stName);
        }
    }
}
