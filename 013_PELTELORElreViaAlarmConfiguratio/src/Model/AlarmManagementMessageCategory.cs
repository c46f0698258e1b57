using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>The message category of the alarm configuration: what the alarm instance check reports.</summary>
    [TypeGuid("{CA388B97-FEFB-4C60-AD1D-8DA120CEAD2E}")]
    public class AlarmManagementMessageCategory : IMessageCategory
    {
        /// <summary>
        /// One shared instance is the key for adding and clearing, so ClearMessages removes every
        /// message added through this category.
        /// </summary>
        internal static readonly AlarmManagementMessageCategory Instance = new AlarmManagementMessageCategory();

        public string Text
        {
            get { return Strings.AlarmManagementMessageCategory_Text; }
        }

        internal static void AddMessage(string stText, int nProjectHandle, Guid objectGuid, EditorPosition position, Severity severity)
        {
            SystemInstances.MessageStorage.AddMessage(Instance, new AlarmManagementMessage(stText, nProjectHandle, objectGuid, position, severity));
        }

        internal static void ClearMessages()
        {
            SystemInstances.MessageStorage.ClearMessages(Instance);
        }
    }

    /// <summary>A message about an alarm object, with the place in the object it is about.</summary>
    public class AlarmManagementMessage : IMessage
    {
        internal AlarmManagementMessage(string stText, int nProjectHandle, Guid objectGuid, EditorPosition position, Severity severity)
        {
            Text = stText;
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            // The position is kept as a long, and Length is always 0.
            Position = (long)position;
            Severity = severity;
        }

        public string Text { get; }

        public Severity Severity { get; }

        public int ProjectHandle { get; }

        public Guid ObjectGuid { get; }

        public long Position { get; }

        public short Length => 0;
    }
}
