/*
 * Tells whether the primary project exists, every project that provides a language model has
 * finished loading, and no libraries are waiting in the load queue.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
namespace _3S.ElreVia.AxisGroupObject {
  static class PL {
    public static bool IsProjectLoaded() {
      if (APEnvironment.Engine.Projects.PrimaryProject == null) {
        return false;
      }
      var om = APEnvironment.ObjectMgr;
      int nLoadResult;
      // Any language-model project that is still loading makes the result false. The load result
      // code itself is ignored.
      foreach (var prjLM in APEnvironment.Engine.Projects.Projects) {
        if (prjLM.HasAttribute(ProjectAttributes.ProvidesLanguageModel)) {
          if (!om.IsLoadProjectFinished(prjLM.Handle, out nLoadResult)) {
            return false;
          }
        }
      }
      return APEnvironment.LanguageModelMgr.PendingLibrariesInLoadQueue == 0;
    }
  }
}
