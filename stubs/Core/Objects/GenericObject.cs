// Stand-in for the host IDE platform: the base of stored project objects; a copy duplicates the fields marked for deep duplication.
using System;
using System.Collections;
using System.Reflection;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Core.Objects
{
    public abstract class GenericObject : ICloneable
    {
        public virtual object Clone()
        {
            GenericObject copy = (GenericObject)MemberwiseClone();
            for (Type type = GetType(); type != typeof(GenericObject); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    DefaultDuplicationAttribute duplication = field.GetCustomAttribute<DefaultDuplicationAttribute>();
                    if (duplication == null || duplication.Method != DuplicationMethod.Deep && duplication.Method != DuplicationMethod.Clone && duplication.Method != DuplicationMethod.DeepCopyClone)
                    {
                        continue;
                    }
                    object value = field.GetValue(this);
                    if (value is ArrayList list)
                    {
                        var listCopy = new ArrayList(list.Count);
                        foreach (object item in list)
                        {
                            listCopy.Add(item is ICloneable cloneable ? cloneable.Clone() : item);
                        }
                        field.SetValue(copy, listCopy);
                    }
                    else if (value is ICloneable cloneable && !(value is string))
                    {
                        field.SetValue(copy, cloneable.Clone());
                    }
                }
            }
            copy.AfterClone();
            return copy;
        }

        public virtual void AfterClone()
        {
        }

        public virtual void BeforeSerialize()
        {
        }
    }
}
