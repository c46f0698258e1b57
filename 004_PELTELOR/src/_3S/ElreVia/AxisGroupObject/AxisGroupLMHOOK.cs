/*
 * Registers implicit-call language models for applications. An instance hooks the compile event so
 * that the application about to compile gets a provider. The static entry point instead registers
 * a provider for every application in a project that holds an axis group object.
 */
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using System;
using System.Linq;

namespace _3S.ElreVia.AxisGroupObject
{
    internal class AxisGroupLMHook
    {
        internal AxisGroupLMHook()
        {
            ((ILanguageModelManager21)APEnvironment.LanguageModelMgr).BeforeCompile += new CompileEventHandler(OnBeforeCompile);
        }

        private void OnBeforeCompile(object sender, CompileEventArgs e)
        {
            // The event names only an application, so the project handle comes from the primary
            // project; with no primary project, nothing is registered.
            IProject project = APEnvironment.Engine.Projects.PrimaryProject;
            if (project != null)
            {
                CreateImplicitCallsForApp(project.Handle, e.ApplicationGuid);
            }
        }

        private static void CreateImplicitCallsForApp(int nProj, Guid gdApp)
        {
            ImplicitCallsProvider lmProvider = new ImplicitCallsProvider(nProj, gdApp);
            ((ILanguageModelManager21)APEnvironment.LanguageModelMgr).PutLanguageModel(lmProvider, true);
        }

        public static void CreateImplicitCalls(int nProj)
        {
            // Keeps only application stubs with at least one axis group sub-object; an empty
            // result registers nothing.
            IMetaObjectStub[] objs = OH.AllObjectStubs(nProj)
                .Where(mos => OH.HasObjType<IApplicationObject>(mos))
                .Where(mos => OH.SubObjectStubs<IAxisGroupObject>(mos).Any())
                .ToArray();
            foreach (IMetaObjectStub app in objs)
            {
                CreateImplicitCallsForApp(app.ProjectHandle, app.ObjectGuid);
            }
        }
    }
}
