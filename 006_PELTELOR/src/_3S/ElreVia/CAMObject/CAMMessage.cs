/*
 * Wraps a text and a severity as a message with no location. Project handle and position report
 * -1, the object guid is Guid.Empty, and offset and length are zero.
 */
using System;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.CAMObject
{
	public class CAMMessage : IMessage
	{
		private string _stMessage;
		private Severity _severity;

		public CAMMessage(string stMessage, Severity severity)
		{
			_stMessage = stMessage;
			_severity = severity;
		}

		public int ProjectHandle { get { return -1; } }
		public Guid ObjectGuid { get { return Guid.Empty; } }
		public long Position { get { return -1; } }
		public short PositionOffset { get { return 0; } }
		public short Length { get { return 0; } }
		public string Text { get { return _stMessage; } }
		public Severity Severity { get { return _severity; } }
	}
}
