using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// A plug-in that supplies its own configuration editor for the kinematics function blocks of
	/// a library; the default configurator is used for any other block.
	/// </summary>
	public interface IKinematicsConfigurationEditorFactory
	{
		bool Matches(string stLibTitle, string stLibCompany, ISignature2 sigFB, bool bToolKinematics);

		IKinematicsConfigurationEditor Create(IKinematicsConfigurationEditorFrame frame, string stLibTitle, string stLibCompany, ISignature2 sigFB, bool bToolKinematics);
	}
}
