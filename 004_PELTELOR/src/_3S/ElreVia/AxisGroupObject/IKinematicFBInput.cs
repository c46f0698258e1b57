using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// One parameter input of a kinematics function block.
    /// </summary>
    public interface IKinematicFBInput
    {
        ISignature2 Signature { get; }

        IVariable Variable { get; }

        string Unit { get; }

        string InitialValue { get; }
    }
}
