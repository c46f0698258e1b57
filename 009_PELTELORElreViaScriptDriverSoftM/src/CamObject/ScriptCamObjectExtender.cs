/*
 * Exposes CAM file import and export on script objects. The extender is registered for
 * IScriptObject. For each such base object it yields a ScriptCamObject built from the tree handle
 * and guid. CreateScriptCamObject checks the object's stub type and returns a working wrapper only
 * when that type implements ICAMSerializable; otherwise scripts get a marker whose is_cam_object
 * is false. The file methods fetch the object through the object manager on every call and report
 * failure as false.
 */
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ScriptEngine;
using System.Collections.Generic;
using _3S.ElreVia.ScriptEngine.BasicFunctionality;
using System;
using System.Collections.ObjectModel;
using System.IO;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.ScriptDriverSoftMotion.CamObject
{
    [TypeGuid("{BE708466-B4D8-48D1-A1B3-2D48DB575572}")]
    class CamObjectExtender : IObjectExtender
    {
        static readonly ReadOnlyCollection<Type> EXTENDABLE_TYPES = new ReadOnlyCollection<Type>(new Type[]
        {
            typeof(IScriptObject)
        });

        public IEnumerable<Type> ExtendableTypes
        {
            get { return EXTENDABLE_TYPES; }
        }

        /// <summary>
        /// Yields exactly one extension for a script object and none for anything else; the cast
        /// assumes the script object is also an IScriptTreeObject, otherwise it throws
        /// InvalidCastException.
        /// </summary>
        public IEnumerable<object> GetExtensions<T>(IExtendedObject<T> extendedObject) where T : IBaseObject<T>
        {
            if (extendedObject.BaseObject is IScriptObject baseObj)
            {
                yield return ScriptCamObject.CreateScriptCamObject(((IScriptTreeObject)baseObj).handle, baseObj.guid);
            }
        }
    }

    internal interface IScriptCamObjectMarker
    {
        bool is_cam_object { get; }
    }

    public sealed class ScriptCamObject : IScriptCamObjectMarker
    {
        internal readonly int hProject;
        internal readonly Guid gdObject;

        /// <summary>
        /// Expression-bodied, so each access builds a fresh marker with is_cam_object false and the
        /// handle and guid fields left at their defaults.
        /// </summary>
        static ScriptCamObject NoScriptCamObject => new ScriptCamObject();

        private ScriptCamObject()
        {
            is_cam_object = false;
        }

        private ScriptCamObject(int hProject, Guid gdObject)
        {
            this.hProject = hProject;
            this.gdObject = gdObject;
            this.is_cam_object = true;
        }

        internal static ScriptCamObject CreateScriptCamObject(int hProject, Guid gdObject)
        {
            var objStub = APEnvironment.ObjectMgr.GetMetaObjectStub(hProject, gdObject);

            if (typeof(ICAMSerializable).IsAssignableFrom(objStub.ObjectType))
            {
                return new ScriptCamObject(hProject, gdObject);
            }

            return NoScriptCamObject;
        }

        public bool is_cam_object { get; }

        public bool write_to_file(string filepath)
        {
            // FileMode.Create creates or truncates the file before the object is read, so the file
            // exists even if serialization then returns false or throws.
            using (var fs_save = new AuthFileStream(filepath, FileMode.Create))
            {
                try
                {
                    var metaObj = APEnvironment.ObjectMgr.GetObjectToRead(hProject, gdObject);
                    return ((ICAMSerializable)metaObj.Object).Serialize(fs_save);
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool read_from_file(string filepath)
        {
            Core.Objects.IMetaObject metaObj = null;
            var fs_save = new AuthFileStream(filepath, FileMode.Open);
            try
            {
                metaObj = APEnvironment.ObjectMgr.GetObjectToModify(hProject, gdObject);
                return ((ICAMSerializable)metaObj.Object).Deserialize(fs_save);
            }
            catch
            {
                return false;
            }
            finally
            {
                fs_save.Close();
                if (!(metaObj is null)) APEnvironment.ObjectMgr.SetObject(metaObj, true, null);
            }
        }

    }

}
