/*
 * Holds one image reference for an alarm class: the image pool item, its image ID, a shortened
 * file name and the alarm class that refers to it. All values are set in the constructor and
 * exposed read-only through the interface.
 */
using System;
using _3S.ElreVia.ImagePool;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmClass
{
    internal sealed class ImagePoolItemDescription : IImagePoolItemDescription
    {
        private IImagePoolItem _item;
        private string _stImageID;
        private string _stFileName;
        private IAlarmClassObject _referencingAlarmClass;

        internal ImagePoolItemDescription(IImagePoolItem item, string stImageID, string stFileName, IAlarmClassObject referencingAlarmClass)
        {
            _item = item;
            _stImageID = stImageID;
            _referencingAlarmClass = referencingAlarmClass;

            // The file name is shortened only when it splits on '|' into exactly two parts. In
            // that case the part after the bar is split on backslashes and its last segment is
            // kept, so "pool|images\sub\alarm.png" becomes "alarm.png". With no bar or with
            // several bars, the name is stored unchanged.
            string[] strings = stFileName.Split('|');
            if (null != strings && 2 == strings.Length)
            {
                strings = strings[1].Split('\\');
                _stFileName = strings[strings.Length - 1];
            }
            else
            {
                _stFileName = stFileName;
            }
        }

        #region IImagePoolItemDescription Members

        public string ImageID
        {
            get 
            {
                return _stImageID;
            }
        }

        public string FileName
        {
            get 
            {
                return _stFileName;
            }
        }

        public IImagePoolItem Item
        {
            get
            {
                return _item;
            }
        }

        public IAlarmClassObject ReferencingAlarmClass
        {
            get
            {
                return _referencingAlarmClass;
            }
        }
        #endregion
    }
}
