/*
 * Singleton that is created on the first read of Instance. It reads the kinematics configuration
 * editor factories from the environment once and then always returns that same sequence.
 */
using System.Collections.Generic;
using System.Security;
using System.Collections;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AxisGroupEditor
{
	class KinematicsConfigurationEditorFactoryHelper
	{
		/// <summary>
		/// Singleton object
		/// </summary>
		private static KinematicsConfigurationEditorFactoryHelper s_instance;

		/// <summary>
		/// The available kinematics configuration editor factories.
		/// </summary>
		IEnumerable<IKinematicsConfigurationEditorFactory> _factories;

		private KinematicsConfigurationEditorFactoryHelper()
		{
			// This is the only read of the environment's factories. Factories returns this same
			// reference.
			_factories = APEnvironment.KinematicsConfigurationEditorFactories;
		}

		public static KinematicsConfigurationEditorFactoryHelper Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new KinematicsConfigurationEditorFactoryHelper();
				}
				return s_instance;
			}
		}

		public IEnumerable<IKinematicsConfigurationEditorFactory> Factories => _factories;
	}
}
