/*
 * Gives this help code static access to services obtained through the component model's dependency
 * injection. GMVHEnvironment holds a lazily created DependencyBag, so the first use of any of its
 * members builds the bag. The bag's constructor asks ComponentModel.Singleton to fill its
 * attributed properties, and later calls reuse that one instance. Each static member forwards to
 * one injected property.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.OnlineHelp;
using System;
using System.Collections.Generic;

namespace Lorvolin.GMProgrammer.GMVersionHelp.AP
{
    internal static class GMVHEnvironment
    {
        public static Profile Profile => depBag.Value.ProfileInformation.Profile;
        public static string ProfileName => depBag.Value.ProfileInformation.ProfileName;
        public static IEnumerable<IAdditionalLicenseAgreementSupplier> AdditionalLicenseAgreementSuppliers => depBag.Value.AdditionalLicenseAgreementSuppliersProvider.Value;

        public static IOnlineHelpService CreateOnlineHelpService(Guid typeGuid)
        {
            return depBag.Value.AnyOnlineHelpServiceProvider.Create(typeGuid);
        }

        public static Type GetType(Guid typeGuid)
        {
            return depBag.Value.AnyTypeInfo.GetType(typeGuid);
        }
        /// <summary>
        /// Lazy&lt;T&gt; built from just a factory is thread-safe, so concurrent first accesses
        /// still create only one bag.
        /// </summary>
        private static Lazy<DependencyBag> depBag = new Lazy<DependencyBag>(() => new DependencyBag());
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            ComponentModel.Singleton.InjectDependencies(this, GetType());
        }

        [InjectActiveProfile]
        public IProfileInformation ProfileInformation { get; private set; }

        [InjectAnyTypeInformation]
        public IAnyTypeInformation AnyTypeInfo { get; private set; }

        [InjectMultipleInstances(Optional = true, Shared = true)]
        public ISharedMultipleInstancesProvider<IAdditionalLicenseAgreementSupplier> AdditionalLicenseAgreementSuppliersProvider { get; private set; }

        [InjectAnyInstance]
        public IAnyInstanceProvider<IOnlineHelpService> AnyOnlineHelpServiceProvider { get; private set; }

        /// <summary>
        /// Left empty because the bag needs no work once its properties are set.
        /// </summary>
        public void InjectionComplete()
        {
        }
    }

}
