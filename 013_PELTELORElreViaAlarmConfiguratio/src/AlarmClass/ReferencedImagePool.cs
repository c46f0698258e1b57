/*
 * Collects the items of one image pool object that alarm classes reference. Items are added one by
 * one with their referencing alarm class, or merged from another collection while skipping image
 * IDs already present. Lookups by ID scan the list linearly. ImagePoolItems hands out the live
 * list, so changes made through it affect this collection.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ImagePool;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmClass
{
    internal sealed class ReferencedImagePool : IReferencedImagePool
    {
        private IImagePoolObject _imagePool;
        private List<IImagePoolItemDescription> _lstItems;

        internal ReferencedImagePool(IImagePoolObject imagePool)
        {
            _imagePool = imagePool;
            _lstItems = new List<IImagePoolItemDescription>();
        }

        #region IReferencedImagePool Members

        public bool ContainsImage(string stImageId)
        {
            bool bContains = false;
            int i = 0;

            // The scan stops at the first entry whose ImageID equals stImageId, using an ordinal,
            // case-sensitive string comparison. An empty list returns false.
            while (!bContains && i < _lstItems.Count)
            {
                bContains = stImageId.Equals(_lstItems[i].ImageID);
                if (!bContains)
                {
                    i++;
                }
            }

            return bContains;
        }

        public void Add(IImagePoolItem item, IAlarmClassObject referencingAlarmClass)
        {
            // No duplicate check is made here. The item's FileID goes through the constructor's
            // file name shortening.
            _lstItems.Add(new ImagePoolItemDescription(item, item.ID, item.FileID, referencingAlarmClass));
        }

        public void AddItemsIfNotExisting(IReferencedImagePool other)
        {
            // The foreach casts every item of other to ImagePoolItemDescription, so other must
            // contain only that type. IDs are checked against the growing list, so an ID repeated
            // within other is added once.
            foreach (ImagePoolItemDescription itemCur in other.ImagePoolItems)
            {
                if (!ContainsImage(itemCur.ImageID))
                {
                    // A new description is built rather than sharing the other instance. The
                    // already shortened FileName passes through the shortening again and stays the
                    // same unless it contains exactly one '|'.
                    _lstItems.Add(new ImagePoolItemDescription(itemCur.Item, itemCur.ImageID, itemCur.FileName, itemCur.ReferencingAlarmClass));
                }
            }
        }

        public string ImagePoolName
        {
            get 
            {
                return _imagePool.MetaObject.Name;
            }
        }

        public IImagePoolObject ImagePool
        {
            get 
            {
                return _imagePool;
            }
        }

        public ICollection<IImagePoolItemDescription> ImagePoolItems
        {
            get 
            {
                return _lstItems;
            }
        }
        #endregion
    }
}
