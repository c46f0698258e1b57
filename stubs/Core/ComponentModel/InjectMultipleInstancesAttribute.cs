// Stand-in for the host IDE platform: marks a property that receives a provider of every registered plug-in of a type.
using System;

namespace _3S.ElreVia.Core.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InjectMultipleInstancesAttribute : Attribute
    {
        public bool Optional { get; set; }

        public bool Shared { get; set; }
    }
}
