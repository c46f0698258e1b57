// Stand-in for the host IDE platform: fills the marked properties of a plug-in with the registered plug-ins it depends on.
using System;
using System.Reflection;
using _3S.ElreVia.Host;

namespace _3S.ElreVia.Core.ComponentModel
{
    public class ComponentModel
    {
        public static ComponentModel Singleton { get; } = new ComponentModel();

        public void InjectDependencies(object target, Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.IsDefined(typeof(InjectMultipleInstancesAttribute), true))
                {
                    Type instanceType = property.PropertyType.GetGenericArguments()[0];
                    property.SetValue(target, Activator.CreateInstance(typeof(HostMultipleInstancesProvider<>).MakeGenericType(instanceType)));
                }
                else if (property.IsDefined(typeof(InjectAnyInstanceAttribute), true))
                {
                    Type instanceType = property.PropertyType.GetGenericArguments()[0];
                    property.SetValue(target, Activator.CreateInstance(typeof(HostAnyInstanceProvider<>).MakeGenericType(instanceType)));
                }
                else if (property.GetCustomAttribute<InjectSingleInstanceAttribute>(true) is InjectSingleInstanceAttribute single)
                {
                    Type instanceType = property.PropertyType.GetGenericArguments()[0];
                    Type providerType = single.Shared ? typeof(HostSharedSingleInstanceProvider<>) : typeof(HostSingleInstanceProvider<>);
                    property.SetValue(target, Activator.CreateInstance(providerType.MakeGenericType(instanceType)));
                }
                else if (property.GetCustomAttribute<InjectSpecificInstanceAttribute>(true) is InjectSpecificInstanceAttribute specific)
                {
                    Type instanceType = property.PropertyType.GetGenericArguments()[0];
                    property.SetValue(target, Activator.CreateInstance(typeof(HostSpecificInstanceProvider<>).MakeGenericType(instanceType), specific.TypeGuid));
                }
                else if (property.IsDefined(typeof(InjectFrameFormAttribute), true))
                {
                    property.SetValue(target, new HostWinFormWrapperProxy());
                }
                else if (property.IsDefined(typeof(InjectActiveProfileAttribute), true))
                {
                    property.SetValue(target, new HostProfileInformation());
                }
                else if (property.IsDefined(typeof(InjectAnyTypeInformationAttribute), true))
                {
                    property.SetValue(target, new HostAnyTypeInformation());
                }
            }
            (target as IDependencyInjectable)?.InjectionComplete();
        }
    }
}
