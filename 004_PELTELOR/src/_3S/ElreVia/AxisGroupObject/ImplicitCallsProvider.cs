/*
 * Builds the implicit-calls language model for one application when asked, from the project handle
 * and application GUID captured at construction.
 */
using _3S.ElreVia.Core.LanguageModel;
using System;

namespace _3S.ElreVia.AxisGroupObject
{
    internal class ImplicitCallsProvider : ILanguageModelProvider
    {
        private int m_nProj;
        private static readonly Guid GUID_BASE = new Guid("{E94ACB54-F34E-46aa-AECF-F2534F201983}");
        private Guid m_gdApp;

        public ImplicitCallsProvider(int nProj, Guid gdApp)
        {
            m_nProj = nProj;
            m_gdApp = gdApp;
        }

        public string GetLanguageModel()
        {
            // XOR with a fixed base is reversible, so each application GUID maps to its own
            // repeatable model id, letting the previous model be found and removed before
            // regeneration.
            Guid gdLanguageModel = Guids.Xor(GUID_BASE, m_gdApp);

            ((ILanguageModelManager21)APEnvironment.LanguageModelMgr).RemoveLanguageModelOfObject(m_nProj, gdLanguageModel);
            // A missing profile version falls back to 0.0.0.0.
            Version version = APEnvironment.SoftMotionProfileMgr.CurrentVersion ?? new Version(0, 0, 0, 0);

            return LanguageModel.CreateImplicitCalls(m_nProj, m_gdApp, gdLanguageModel, version);
        }
    }
}
