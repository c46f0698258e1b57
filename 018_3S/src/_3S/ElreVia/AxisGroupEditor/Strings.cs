/*
 * Gives the axis group editor its texts from the resources embedded in its own assembly. Each
 * property passes its own name as the resource key to Get. Get looks the text up in the current UI
 * culture through one ResourceManager, which is created the first time it is needed.
 */
using System.Globalization;
using System.Resources;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// The texts of the axis group editor.
	/// </summary>
	internal static class Strings
	{
		/// <summary>
		/// Stays null until the ResourceManager property is first read.
		/// </summary>
		static ResourceManager s_resourceManager;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (s_resourceManager == null)
				{
					// The base name must match the full name of the embedded resource; if it does
					// not, lookups throw MissingManifestResourceException.
					s_resourceManager = new ResourceManager("_3S.ElreVia.AxisGroupEditor.Strings", typeof(Strings).Assembly);
				}
				return s_resourceManager;
			}
		}

		static string Get(string stName)
		{
			// The culture is read on every call, so a change of UI language shows in texts read
			// after it; a key the resources lack gives null.
			return ResourceManager.GetString(stName, CultureInfo.CurrentUICulture);
		}

		internal static string Button_Cancel => Get("Button_Cancel");

		internal static string Button_OK => Get("Button_OK");

		internal static string Cmp_AxisGroup_Tasks => Get("Cmp_AxisGroup_Tasks");

		internal static string Cmp_AxisMapping => Get("Cmp_AxisMapping");

		internal static string Cmp_Parameters => Get("Cmp_Parameters");

		internal static string Cmp_PlanningTask => Get("Cmp_PlanningTask");

		internal static string Error_CannotOpenEditor => Get("Error_CannotOpenEditor");

		internal static string Factory_Description => Get("Factory_Description");

		internal static string Factory_Name => Get("Factory_Name");

		internal static string InputAssistant_AxisRefs => Get("InputAssistant_AxisRefs");

		internal static string InputAssistant_Tasks => Get("InputAssistant_Tasks");

		internal static string KinematicsSelector_None => Get("KinematicsSelector_None");

		internal static string KinematicsSelector_Title => Get("KinematicsSelector_Title");

		internal static string PleaseEnterMapping => Get("PleaseEnterMapping");

		internal static string Print_Kinematics => Get("Print_Kinematics");

		internal static string TaskConfig_BusTask => Get("TaskConfig_BusTask");
	}
}
