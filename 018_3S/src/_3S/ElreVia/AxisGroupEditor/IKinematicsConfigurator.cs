namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The default editor of kinematics parameters.
	/// </summary>
	public interface IKinematicsConfigurator : IKinematicsConfigurationEditor
	{
	}
}
