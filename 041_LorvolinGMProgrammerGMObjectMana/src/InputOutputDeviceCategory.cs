/*
 * Registers the I/O unit device category under the TypeGuid below. It has category code 0xF011, no
 * parent category (Guid.Empty), a localized name, an empty description and no icons.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// I/Oユニットのカテゴリ
    /// </summary>
    [TypeGuid("{F508C50A-9B82-49EC-A4BC-F94D9487B501}")]
    class InputOutputDeviceCategory : IDeviceCategory
    {
        public int Category
        {
            get { return 0xF011; }
        }

        public Guid ParentDeviceCategory
        {
            get { return Guid.Empty; }
        }

        public string Name
        {
            get { return Resources.DEVICE_CATEGORY_IOUNITS; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public Icon SmallIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Returns SmallIcon, so both icon sizes are null.
        /// </summary>
        public Icon LargeIcon
        {
            get { return SmallIcon; }
        }
    }
}
