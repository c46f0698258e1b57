using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// A kinematics function block found in the project or its libraries.
    /// </summary>
    public interface IKinematicFB
    {
        int ProjectHandle { get; }

        ISignature2 Signature { get; }

        IList<string> AxisNames { get; }

        IList<IKinematicFBInput> Inputs { get; }

        bool IsPositionKinematics { get; }

        bool IsToolKinematics { get; }

        string GetQualifiedName(int nProj, Guid gdApp);
    }
}
