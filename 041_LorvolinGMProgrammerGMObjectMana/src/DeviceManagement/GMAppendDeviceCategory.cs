/*
 * Defines a command category that the framework identifies by a fixed GUID, the same value as its
 * TypeGuid attribute. Its display text comes from a localized resource string, and its description
 * is always empty.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement.DeviceManagement
{
    [TypeGuid("{33506EBA-AA24-4A4D-9287-C0EA17CD974C}")]
    public class GMAppendDeviceCategory : ICommandCategory
    {
        public readonly static Guid GUID = new Guid("{33506EBA-AA24-4A4D-9287-C0EA17CD974C}");

        public string Text
        {
            get { return Resources.GMAppendDeviceCategoryText; }
        }

        public string Description { get { return string.Empty; } }
    }
}
