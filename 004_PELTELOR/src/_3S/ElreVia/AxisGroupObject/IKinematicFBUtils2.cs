namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Finds kinematics function blocks, first making sure the precompile information is complete.
    /// </summary>
    public interface IKinematicFBUtils2 : IKinematicFBUtils
    {
        bool EnforcePrecompileComplete();
    }
}
