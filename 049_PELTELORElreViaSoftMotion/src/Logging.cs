/*
 * Wraps the given text, object, project, position, length and severity in a MessageSoftMotion and
 * adds it to the message storage under the given category.
 */
using System;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.SoftMotion
{
    class Logging
    {
        static public void Write(string stMsg, Guid guid, int iProject, long lPosition, short sLength, Severity severity, IMessageCategory cat)
        {
            MessageSoftMotion msgMotion = new MessageSoftMotion(stMsg, guid, iProject, lPosition, sLength, severity);
            APEnvironment.MessageStorage.AddMessage(cat, msgMotion);
        }
    }
}
