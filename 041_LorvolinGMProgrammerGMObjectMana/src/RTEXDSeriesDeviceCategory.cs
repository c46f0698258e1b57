/*
 * Registers the RTEX series device category under the TypeGuid below. It has code 0xF001, distinct
 * from the I/O unit category's 0xF011, no parent category, a localized name, an empty description
 * and no icons.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    [TypeGuid("{DACECE5A-03C2-4451-AE72-015E9189818C}")]
    class RTEXDSeriesDeviceCategory : IDeviceCategory
    {
        public int Category
        {
            get { return 0xF001; }
        }

        public Guid ParentDeviceCategory
        {
            get { return Guid.Empty; }
        }

        public string Name
        {
            get { return Resources.DEVICE_CATEGORY_RTEXSERIES; }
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
        /// Mirrors SmallIcon, so both icon sizes are null.
        /// </summary>
        public Icon LargeIcon
        {
            get { return SmallIcon; }
        }
    }
}
