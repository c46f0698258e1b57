// Stand-in for the host IDE platform: a project in a plain file: its active application, and one XML element per object (its type, Guid, name and parent node, in tree order) holding the object's fields as plain values; nested objects, lists and dictionaries are written out the same way, an object met twice is written once and referred to. Fields that hold the host's own services, views or delegates, and the back reference to the meta object, are left out; the object manager sets the meta object again when it adds the object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public static class HostProjectFile
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Writes the objects of the project, parents before their sub-objects.</summary>
        public static void Save(HostObjectManager objectManager, int nProjectHandle, string stPath)
        {
            var written = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
            var root = new XElement("Project", new XAttribute("ActiveApplication", SystemInstances.Engine.Projects.GetProjectByHandle(nProjectHandle).ActiveApplication));
            Guid[] all = objectManager.GetAllObjects(nProjectHandle);
            var subObjects = new HashSet<Guid>(all.SelectMany(g => objectManager.GetMetaObjectStub(nProjectHandle, g).SubObjectGuids));
            foreach (Guid objectGuid in all.Where(g => !subObjects.Contains(g)))
            {
                SaveObject(objectManager, nProjectHandle, objectGuid, Guid.Empty, root, written);
            }
            root.Save(stPath);
        }

        private static void SaveObject(HostObjectManager objectManager, int nProjectHandle, Guid objectGuid, Guid parentGuid, XElement root, Dictionary<object, int> written)
        {
            IMetaObjectStub stub = objectManager.GetMetaObjectStub(nProjectHandle, objectGuid);
            IObject obj = objectManager.GetObjectToRead(nProjectHandle, objectGuid).Object;
            var element = new XElement("Object", new XAttribute("Guid", objectGuid), new XAttribute("Parent", parentGuid), new XAttribute("Name", stub.Name));
            WriteValue(element, obj, typeof(object), written);
            root.Add(element);
            foreach (Guid sub in stub.SubObjectGuids)
            {
                SaveObject(objectManager, nProjectHandle, sub, objectGuid, root, written);
            }
        }

        /// <summary>Reads the objects back into the project, each below its parent node.</summary>
        public static void Load(HostObjectManager objectManager, int nProjectHandle, string stPath)
        {
            var read = new Dictionary<int, object>();
            XElement root = XElement.Load(stPath);
            SystemInstances.Engine.Projects.GetProjectByHandle(nProjectHandle).ActiveApplication = (Guid?)root.Attribute("ActiveApplication") ?? Guid.Empty;
            foreach (XElement element in root.Elements("Object"))
            {
                var obj = (IObject)ReadValue(element, read);
                objectManager.LoadObject(nProjectHandle, new Guid((string)element.Attribute("Parent")), new Guid((string)element.Attribute("Guid")), obj, (string)element.Attribute("Name"));
            }
        }

        /// <summary>A copy of the object and of all it holds, made through its plain form.</summary>
        public static object DeepCopy(object value)
        {
            var element = new XElement("Copy");
            WriteValue(element, value);
            return ReadValue(element);
        }

        /// <summary>Writes the value into the element in its plain form, as a project file holds a field.</summary>
        internal static void WriteValue(XElement element, object value)
        {
            WriteValue(element, value, typeof(object), new Dictionary<object, int>(ReferenceEqualityComparer.Instance));
        }

        /// <summary>Reads back the value that <see cref="WriteValue(XElement, object)"/> wrote into the element.</summary>
        internal static object ReadValue(XElement element)
        {
            return ReadValue(element, new Dictionary<int, object>());
        }

        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Version);
        }

        // The host's services and windows, delegates and meta objects are not part of an object's data.
        private static bool IsLeftOut(object value)
        {
            return value is Delegate || value is MarshalByRefObject || value is IMetaObjectStub || value is MemberInfo || value is IntPtr
                || value.GetType().GetCustomAttribute<SystemInterfaceAttribute>() != null;
        }

        private static void WriteValue(XElement element, object value, Type declaredType, Dictionary<object, int> written)
        {
            if (value == null || IsLeftOut(value))
            {
                element.Add(new XAttribute("Null", true));
                return;
            }
            Type type = value.GetType();
            if (type != declaredType)
            {
                element.Add(new XAttribute("Type", type.AssemblyQualifiedName));
            }
            if (IsPlain(type))
            {
                // Doubles and floats are written with the digits that read them back equal ("R" misses some doubles on Mono).
                element.Value = type == typeof(Version) ? value.ToString()
                    : value is double || value is float ? ((IFormattable)value).ToString(value is double ? "G17" : "G9", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                return;
            }
            if (value is XNode node)
            {
                element.Add(new XElement("Xml", node));
                return;
            }
            if (!type.IsValueType)
            {
                if (written.TryGetValue(value, out int nId))
                {
                    element.Add(new XAttribute("Ref", nId));
                    return;
                }
                written[value] = written.Count + 1;
                element.Add(new XAttribute("Id", written.Count));
            }
            if (value is Array array)
            {
                element.Add(new XAttribute("Length", array.Length));
                foreach (object item in array)
                {
                    WriteChild(element, "Item", item, type.GetElementType(), written);
                }
            }
            else if (value is IDictionary dictionary && type.GetConstructor(Type.EmptyTypes) != null)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    var entryElement = new XElement("Entry");
                    WriteChild(entryElement, "Key", entry.Key, typeof(object), written);
                    WriteChild(entryElement, "Value", entry.Value, typeof(object), written);
                    element.Add(entryElement);
                }
            }
            else if (value is IList list && type.GetConstructor(Type.EmptyTypes) != null)
            {
                foreach (object item in list)
                {
                    WriteChild(element, "Item", item, typeof(object), written);
                }
            }
            else
            {
                int nLevel = 0;
                for (Type level = type; level != null && level != typeof(object); level = level.BaseType, nLevel++)
                {
                    foreach (FieldInfo field in level.GetFields(InstanceFields).Where(f => !f.IsNotSerialized))
                    {
                        var fieldElement = new XElement("Field", new XAttribute("Name", field.Name), new XAttribute("Level", nLevel));
                        WriteValue(fieldElement, field.GetValue(value), field.FieldType, written);
                        element.Add(fieldElement);
                    }
                }
            }
        }

        private static void WriteChild(XElement parent, string stName, object value, Type declaredType, Dictionary<object, int> written)
        {
            var child = new XElement(stName);
            WriteValue(child, value, declaredType, written);
            parent.Add(child);
        }

        private static object ReadValue(XElement element, Dictionary<int, object> read, Type declaredType = null)
        {
            if (element.Attribute("Null") != null)
            {
                return null;
            }
            if (element.Attribute("Ref") != null)
            {
                return read[(int)element.Attribute("Ref")];
            }
            Type type = element.Attribute("Type") != null ? Type.GetType((string)element.Attribute("Type"), true) : declaredType;
            if (type == typeof(Version))
            {
                return Version.Parse(element.Value);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, element.Value);
            }
            if (type == typeof(Guid))
            {
                return Guid.Parse(element.Value);
            }
            if (type == typeof(TimeSpan))
            {
                return TimeSpan.Parse(element.Value, CultureInfo.InvariantCulture);
            }
            if (IsPlain(type))
            {
                return Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
            }
            if (typeof(XNode).IsAssignableFrom(type))
            {
                XNode node = element.Element("Xml").Nodes().First();
                return type == typeof(XDocument) ? new XDocument(node) : node;
            }
            object value;
            if (type.IsArray)
            {
                value = Array.CreateInstance(type.GetElementType(), (int)element.Attribute("Length"));
            }
            else if ((typeof(IDictionary).IsAssignableFrom(type) || typeof(IList).IsAssignableFrom(type)) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                value = Activator.CreateInstance(type);
            }
            else if (!type.IsValueType && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                // Made by its own constructor, as the host makes a stored object, so that what the type sets up beside its fields is there too.
                value = Activator.CreateInstance(type, true);
            }
            else
            {
                value = FormatterServices.GetUninitializedObject(type);
            }
            if (element.Attribute("Id") != null)
            {
                read[(int)element.Attribute("Id")] = value;
            }
            if (value is Array array)
            {
                int i = 0;
                foreach (XElement item in element.Elements("Item"))
                {
                    array.SetValue(ReadValue(item, read, type.GetElementType()), i++);
                }
            }
            else if (value is IDictionary dictionary)
            {
                foreach (XElement entry in element.Elements("Entry"))
                {
                    dictionary.Add(ReadValue(entry.Element("Key"), read), ReadValue(entry.Element("Value"), read));
                }
            }
            else if (value is IList list)
            {
                foreach (XElement item in element.Elements("Item"))
                {
                    list.Add(ReadValue(item, read));
                }
            }
            else
            {
                var levels = new List<Type>();
                for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
                {
                    levels.Add(level);
                }
                foreach (XElement fieldElement in element.Elements("Field"))
                {
                    FieldInfo field = levels[(int)fieldElement.Attribute("Level")].GetField((string)fieldElement.Attribute("Name"), InstanceFields);
                    field.SetValue(value, ReadValue(fieldElement, read, field.FieldType));
                }
            }
            return value;
        }

        private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
