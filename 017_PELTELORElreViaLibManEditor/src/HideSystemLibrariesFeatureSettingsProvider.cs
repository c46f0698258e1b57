using System;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.LibManEditor
{
	/// <summary>
	/// Settings provider that hides system libraries; it reports a fixed id, group and default and
	/// passes every value through unchanged.
	/// </summary>
	[TypeGuid("{ACF4E0B9-98CC-43ef-864F-5C8241E38669}")]
	public class HideSystemLibrariesFeatureSettingsProvider : IFeatureSettingProvider
	{
		#region IFeatureSettingProvider Members

		/// <summary>
		/// Id of the option 
		/// </summary>
		public string Id 
		{
			// This id names the setting in option storage, so renaming it drops any value already
			// stored.
			get { return "hide-system-libraries"; } 
		}
		
		/// <summary>
		/// Guid of the parent object.
		/// </summary>
		public Guid GroupProvider
		{
			// Same group guid as the repository dialog setting, so both appear in one feature
			// group.
			get { return FeatureGroupProvider.TypeGuid; } 
		}
		
		/// <summary>
		/// Name of the setting 
		/// </summary>
		public string Name
		{
			get { return Strings.HideSystemLibrariesFeatureSettingsProvider_Name; } 
		}

		/// <summary>
		/// Description of the setting
		/// </summary>
		public string Description
		{
			get { return Strings.HideSystemLibrariesFeatureSettingsProvider_Description; }
		}
		
		/// <summary>
		/// Default value of this setting.
		/// </summary>
		public bool DefaultValue
		{
			// System libraries are hidden unless a user turns this setting off.
			get { return true; }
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
        	// The requested value is stored unchanged.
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
        	// The stored value is returned without adjustment.
        	return bValue;
		}

		#endregion
	}

}
