/*
 * Defines a singleton message category whose text comes from localized strings. Also defines a
 * read-only message that carries a severity, a text and an optional source location made of object
 * GUID, project handle, position and length.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Language;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditorSoftMotion;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	[TypeGuid( "{D4AEB856-AAE9-4084-B95A-7BA47E77BFEC}" )]
	public class MessageCatMapping : IMessageCategory
	{
		public string Text	{ get { return Strings.MessageCatMappingText; } }
		public Icon Icon	{ get { return null; } }
		/// <summary>
		/// One shared instance is created when the type initializes, and Inst always returns that
		/// same object.
		/// </summary>
		static IMessageCategory s_inst = new MessageCatMapping();
		public static IMessageCategory Inst { get { return s_inst; } }
	}

	class Message : IMessage
	{
		public Message( Severity severity, string stMsg, Guid objectGuid, int projectHandle, long position, short sLength )
		{
			m_stMsg = stMsg;
			m_objectGuid = objectGuid;
			m_projectHandle = projectHandle;
			m_position = position;
			m_severity = severity;
			m_sLength = sLength;
		}

		/// <summary>
		/// Builds a message with no source location: Guid.Empty, project handle -1, position -1 and
		/// length 0.
		/// </summary>
		public Message( Severity severity, string stMsg )
			: this( severity, stMsg, Guid.Empty, -1, -1, 0 )
		{
		}

		public int ProjectHandle
		{
			get { return m_projectHandle; }
		}

		public Guid ObjectGuid
		{
			get { return m_objectGuid; }
		}

		public long Position
		{
			get { return m_position; }
		}

		public short PositionOffset
		{
			get 
			{
				long null_pos;
				short null_len;
				// Splits the stored Position into a position part and a short part. Only the short
				// part is returned, and the position part is discarded.
				Utilities.PositionHelper.SplitPosition( Position, out null_pos, out null_len);
				return null_len;
			}
		}

		public short Length
		{
			get { return m_sLength; }
		}

		public string Text
		{
			get { return m_stMsg; }
		}

		public Severity Severity
		{
			get { return m_severity; }
		}

		Severity m_severity;
		string m_stMsg;
		Guid m_objectGuid;
		int m_projectHandle;
		long m_position;
		short m_sLength;
	}
}
