using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common.Commands
{
    /// <summary>The command category of the alarm configuration editors.</summary>
    [TypeGuid("{F1DEC453-EE1B-4DAD-8FFC-C0EEDA98E9D6}")]
    public class AlarmConfigCommandCategory : ICommandCategory
    {
        public string Text
        {
            // The category name shown to users comes from the Strings resources.
            get { return Strings.AlarmConfigCommandCategory_Text; }
        }

        public string Description
        {
            // The description is always empty; only Text carries a value.
            get { return string.Empty; }
        }
    }
}
