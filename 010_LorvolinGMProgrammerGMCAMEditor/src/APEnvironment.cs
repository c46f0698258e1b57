/*
 * Gives the editor's code static access to host services, all reached through one DependencyBag
 * that is built on the first access to any member. Each property returns its provider's Value on
 * every read, while each Create method calls the matching provider's Create on every call.
 */
using System;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.PropertyView;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    internal static class APEnvironment
    {
        /// <summary>
        /// In its default thread-safe mode, Lazy builds the bag at most once, even when several
        /// threads reach it first.
        /// </summary>
        private static readonly Lazy<DependencyBag> bag = new Lazy<DependencyBag>(() => new DependencyBag());
        public static IWinFormWrapper FrameForm => bag.Value.FrameFormProxy.FrameForm;
        public static ILanguageModelManager LanguageModelMgr => bag.Value.LanguageModelMgrProvider.Value;
        public static IObjectManager ObjectMgr => bag.Value.ObjectMgrProvider.Value;
        public static IOptionStorage OptionStorage => bag.Value.OptionStorageProvider.Value;
        public static _3S.ElreVia.Core.IEngine3 Engine => bag.Value.EngineProvider.Value;

        public static IDiffGenericViewer CreateGenericDiffView() => bag.Value.GenericDiffViewProvider.Create();

        public static IDiffGenericModificationsTable CreateDiffModificationsTable() => bag.Value.DiffModificationsTableProvider.Create();

        public static IDiffGenericListModificationAlgorithm CreateDiffGenericListModification() => bag.Value.DiffGenericListModificationProvider.Create();
        public static IPropertyViewNodeItemFactory CreatePropertyViewNodeItemFactory() => bag.Value.PropertyViewNodeItemFactoryProvider.Create();
    }
}
