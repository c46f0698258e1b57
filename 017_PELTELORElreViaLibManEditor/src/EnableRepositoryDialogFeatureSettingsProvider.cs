using System;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.LibManEditor
{
	/// <summary>
	/// Settings provider for the repository dialog; it reports a fixed id, group and default and
	/// passes every value through unchanged.
	/// </summary>
	[TypeGuid("{938D4A79-81EC-4a83-8363-AB558A1A1594}")]
	public class EnableRepositoryDialogFeatureSettingsProvider : IFeatureSettingProvider
	{
		#region IFeatureSettingProvider Members

		/// <summary>
		/// Id of the option 
		/// </summary>
		public string Id 
		{
			// This id names the setting in option storage, so changing it leaves any value already
			// stored under the old id unread.
			get { return "enable-repository-dialog"; } 
		}
		
		/// <summary>
		/// Guid of the parent object.
		/// </summary>
		public Guid GroupProvider
		{
			// Placing this setting under the feature group's type guid puts it in the same group
			// as the hide-system-libraries setting.
			get { return FeatureGroupProvider.TypeGuid; } 
		}
		
		/// <summary>
		/// Name of the setting 
		/// </summary>
		public string Name
		{
			get { return Strings.EnableRepositoryDialogFeatureSettingsProvider_Name; } 
		}

		/// <summary>
		/// Description of the setting
		/// </summary>
		public string Description
		{
			get { return Strings.EnableRepositoryDialogFeatureSettingsProvider_Description; }
		}
		
		/// <summary>
		/// Default value of this setting.
		/// </summary>
		public bool DefaultValue
		{
			// The dialog stays disabled until a user turns the feature on.
			get { return false; }
		}
		
		public FeatureSettingAccess Access
		{
			get { return FeatureSettingAccess.System; }
		}
		
		/// <summary>
		/// This function is called before the feature is set
		/// </summary>
		/// <param name="bValue">New value</param>
		/// <returns>The value to set</returns>
		public bool HookBeforeSet(bool bValue)
		{
        	// Whatever value is requested is the value stored; nothing is vetoed or altered.
        	return bValue;
		}
		
		/// <summary>
		/// This function is called after enabling or disabling the feature
		/// </summary>
		/// <param name="bValue">New value</param>
		public void HookAfterSet(bool bValue)
		{
  		}
		
		/// <summary>
		/// Gets the current value of the setting
		/// </summary>
		/// <param name="bValue">Value from option storage</param>
		/// <returns>Current value</returns>
		public bool HookGet(bool bValue)
		{
        	// The stored value is reported as is, so the current value always equals what storage
        	// holds.
        	return bValue;
		}

		#endregion
	}

}
