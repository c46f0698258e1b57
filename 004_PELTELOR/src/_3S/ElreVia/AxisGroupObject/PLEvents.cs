/*
 * Subscribes in the constructor to the project-load-finished and lazy-library-load events, and
 * Dispose removes both handlers. Either event leads to PutLMIfLoadFinished. Once
 * PL.IsProjectLoaded reports that everything is loaded, it puts the language model for every
 * AxisGroupObject in the primary project and then creates the implicit calls. The check runs on
 * every event, so this work repeats each time an event fires after loading has finished.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.LanguageModel;
namespace _3S.ElreVia.AxisGroupObject {
  class PLEvents : IDisposable {
    public PLEvents() {
      APEnvironment.ObjectMgr.ProjectLoadFinished += OnProjectLoadFinished;
      // also react to lazy library load
      APEnvironment.LanguageModelMgr.AfterLazyLibraryLoad += OnAfterLazyLibraryLoad;
    }

    public void Dispose() {
      APEnvironment.LanguageModelMgr.AfterLazyLibraryLoad -= OnAfterLazyLibraryLoad;
      APEnvironment.ObjectMgr.ProjectLoadFinished -= OnProjectLoadFinished;
    }

    void OnAfterLazyLibraryLoad(object sender, System.EventArgs e) {
      PutLMIfLoadFinished();
    }

    /// <summary>
    /// Load events for projects without a language model are ignored.
    /// </summary>
    static void OnProjectLoadFinished(object sender, ProjectLoadFinishedEventArgs e) {
      IProject p = APEnvironment.Engine.Projects.GetProjectByHandle(e.ProjectHandle);
      if (p != null && p.HasAttribute(ProjectAttributes.ProvidesLanguageModel)) {
        PutLMIfLoadFinished();
      }
    }

    /// <summary>
    /// Does nothing until loading is complete. After that, language models are put first and the
    /// implicit calls are created second.
    /// </summary>
    static void PutLMIfLoadFinished() {
      if (PL.IsProjectLoaded()) {
        IProject primaryProject = APEnvironment.Engine.Projects.PrimaryProject;
        PutAxisGroupLanguageModel(primaryProject.Handle);
        AxisGroupLMHook.CreateImplicitCalls(primaryProject.Handle);
      }
    }

    static void PutAxisGroupLanguageModel(int nProj) {
      foreach (var pr in OH.AllObjects<AxisGroupObject>(nProj)) {
        APEnvironment.LanguageModelMgr.PutLanguageModel(pr, true);
      }
    }
  }
}
