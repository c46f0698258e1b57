/*
 * Builds one editable item for each parameter ID in Constants.ParameterIDs, hands each item a
 * back-reference to this object, and keeps the items in GridData. Load and Save then walk that
 * list in order, reading or writing each item. GetHomingMethod reads the current selection from
 * one of those items. IsValidItem and IsValidEnumValue give the rules for which items apply to a
 * given method and which selection values are allowed.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMRTEX.HomingEditor
{
    public class HomingParameter
    {
        /// <summary>
        /// Editor is assigned before Create runs, so it is already set when the factory receives
        /// this instance.
        /// </summary>
        public HomingParameter(IConnectorEditor editor)
        {
            Editor = editor;
            Create();
        }

        public List<ItemData> GridData { get; set; }

        public IConnectorEditor Editor { get; set; }

        /// <summary>
        /// Each call replaces GridData with a new list, which discards the previous items and their
        /// values. The list follows the order of Constants.ParameterIDs, and an ID the factory does
        /// not handle adds a null entry.
        /// </summary>
        public void Create()
        {
            GridData = new List<ItemData>();

            foreach (long paramId in Constants.ParameterIDs)
            {
                ItemData newData = ItemDataFactory.Create(this, paramId);
                GridData.Add(newData);
            }
        }

        /// <summary>
        /// Reads in list order and returns false at the first failure. Items before the failure
        /// keep the values they just read, and later items are not read at all. An empty list
        /// returns true.
        /// </summary>
        public bool Load()
        {
            foreach (ItemData data in GridData)
            {
                if (!data.ReadParameter()) return false;
            }

            return true;
        }

        /// <summary>
        /// Writes stop at the first failing item, so a false result can leave earlier parameters
        /// already written. An empty list returns true.
        /// </summary>
        public bool Save()
        {
            foreach (ItemData data in GridData)
            {
                if (!data.WriteParameter()) return false;
            }

            return true;
        }

        /// <summary>
        /// Returns -1 if the item is missing, is not an ItemDataSelect, or has no value selected. A
        /// Value that is not a SelItem makes the cast throw.
        /// </summary>
        public int GetHomingMethod()
        {
            if (GetItemData(2147483648L) is ItemDataSelect selection && selection.Value != null)
                return ((ItemDataSelect.SelItem)selection.Value).Value;

            return -1;
        }

        /// <summary>
        /// Linear search that returns the first match, so with duplicate IDs the later items are
        /// never found. Returns null when no item matches.
        /// </summary>
        public ItemData GetItemData(long id)
        {
            foreach (ItemData data in GridData)
            {
                if (data.ParamID == id) return data;
            }

            return null;
        }

        /// <summary>
        /// Starts from true and only lists exclusions. For example, DATA rejects every ID from
        /// 2147483649 to 2147483657, while a method missing from the switch accepts every item.
        /// </summary>
        internal bool IsValidItem(Constants.MethodValues method, ItemData item)
        {
            switch (method)
            {
                case Constants.MethodValues.DOG_1:
                case Constants.MethodValues.DOG_3:
                case Constants.MethodValues.LIMIT_1:
                    switch (item.ParamID)
                    {
                        case 2147483656L:
                        case 2147483657L:
                            return false;
                    }

                    break;
                case Constants.MethodValues.DOG_2:
                case Constants.MethodValues.LIMIT_2:
                    switch (item.ParamID)
                    {
                        case 2147483655L:
                        case 2147483656L:
                        case 2147483657L:
                            return false;
                    }

                    break;
                case Constants.MethodValues.HOME:
                    switch (item.ParamID)
                    {
                        case 2147483649L:
                        case 2147483652L:
                        case 2147483656L:
                        case 2147483657L:
                            return false;
                    }

                    break;
                case Constants.MethodValues.STOP_1:
                    switch (item.ParamID)
                    {
                        case 2147483649L:
                        case 2147483652L:
                        case 2147483655L:
                            return false;
                    }

                    break;
                case Constants.MethodValues.STOP_2:
                    switch (item.ParamID)
                    {
                        case 2147483649L:
                        case 2147483652L:
                            return false;
                    }

                    break;
                case Constants.MethodValues.DATA:
                    switch (item.ParamID)
                    {
                        case 2147483649L:
                        case 2147483650L:
                        case 2147483651L:
                        case 2147483652L:
                        case 2147483653L:
                        case 2147483654L:
                        case 2147483655L:
                        case 2147483656L:
                        case 2147483657L:
                            return false;
                    }
                    break;
                case Constants.MethodValues.HIGH:
                    switch (item.ParamID)
                    {
                        case 2147483650L:
                        case 2147483655L:
                        case 2147483656L:
                        case 2147483657L:
                            return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Only two IDs are checked. Any other ID, or any value defined in the matching enum,
        /// returns true.
        /// </summary>
        internal bool IsValidEnumValue(long paramID, int value)
        {
            switch (paramID)
            {
                case 2147483654L:
                    if (!Enum.IsDefined(typeof(Constants.DirectionValues), value)) return false;
                    break;

                case 2147483655L:
                    if (!Enum.IsDefined(typeof(Constants.TrigValues), value)) return false;
                    break;
            }

            return true;
        }
    }
}
