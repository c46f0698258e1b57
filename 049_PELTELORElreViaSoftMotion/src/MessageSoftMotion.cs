using System;
using System.Drawing;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// Category for messages from ElreVia SoftMotion
    /// </summary>
    [_3S.ElreVia.Core.Components.TypeGuidAttribute("{207928E8-2075-49CD-A544-19BB1BC2D4E0}")]
    public class MessageCatSoftMotion : IMessageCategory 
    {
        /// <summary>
        /// Created once, and shared through Inst by every caller.
        /// </summary>
        static private IMessageCategory ms_inst = new MessageCatSoftMotion();

        #region ICategory members

        /// <summary>
        /// Returns the name of the moion category
        /// </summary>
        /// <value>The text for the motion category.</value>
        public string Text
        {
            get { return Strings.MessageCatSoftMotionText; }
        }
        /// <summary>
        /// Icon for Motion messages
        /// </summary>
        /// <value>The icon</value>
        public Icon Icon
        {
            // Null means the category has no icon of its own.
            get { return null; }
        }
        /// <summary>
        /// Singelton instance of the Motion catergory
        /// </summary>
        /// <value>The instance.</value>
        public static IMessageCategory Inst
        {
            get { return ms_inst; }
        }
        #endregion
    }

    /// <summary>
    /// Represents a message created by ElreVia SoftMotion
    /// </summary>
    public class MessageSoftMotion : IMessage
    {
        string m_stMsg;
        Guid m_objectGuid;
        int m_projectHandle;
        long m_position;
        Severity m_severity;
        short m_sLength;

        // ***********************************************************************
        /// <summary>
        /// Creates a new message from Motion
        /// </summary>
        public MessageSoftMotion(string stMsg, Guid objectGuid, int projectHandle, long position, short sLength, Severity severity)
        {
            m_stMsg = stMsg;
            m_objectGuid = objectGuid;
            m_projectHandle = projectHandle;
            m_position = position;
            m_severity = severity;
            m_sLength = sLength;
        }

        #region IMessage Members

        /// <summary>
        /// Handle of Project that caused the message
        /// </summary>
        public int ProjectHandle
        {
            get { return m_projectHandle; }
        }

        /// <summary>
        /// Object Guid of object, that caused the error
        /// </summary>
        public Guid ObjectGuid
        {
            get { return m_objectGuid; }
        }

        /// <summary>
        /// Position parameter of message
        /// </summary>
        public long Position
        {
            get { return m_position; }
        }

        /// <summary>
        /// Offset part of Position
        /// </summary>
        public short PositionOffset
        {
            // Position packs a base position and an offset. Only the offset part is returned here,
            // and it is computed again on each read.
            get {
                long lPos;
                short sOffset;
                PositionHelper.SplitPosition(Position, out lPos, out sOffset);
                return sOffset;
            }
        }

        /// <summary>
        /// Length of the text the message refers to
        /// </summary>
        public short Length
        {
            get { return m_sLength; }
        }

        /// <summary>
        /// Returns the Text of the Message
        /// </summary>
        public string Text
        {
            get { return m_stMsg; }
        }
        /// <summary>
        /// Returns the Severity of the Message
        /// </summary>
        public Severity Severity
        {
            get { return m_severity; }
        }

        #endregion
    }
}
