/*
 * Creates a PLEvents instance once all system instances exist, and disposes of it when the engine
 * exits.
 */
using System;

using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	[SystemInterface("PELTELOR.ElreVia.AxisGroupObject.SystemInterface")]
	[TypeGuid("{00AF54BD-E952-4935-9E0D-176FCD4172BC}")]
	class SystemInterface : ISystemInstanceRequiresInitialization, IDisposable
	{
		private PLEvents m_plevents;

		public SystemInterface()
		{
			m_plevents = null;
		}

		public void OnAllSystemInstancesAvailable()
		{
			APEnvironment.Engine.Exiting += new EngineStateHandler(Dispose);

			m_plevents = new PLEvents();
		}

		public void Dispose()
		{
			// Removing a newly built delegate works because delegates compare equal by target and
			// method.
			APEnvironment.Engine.Exiting -= new EngineStateHandler(Dispose);

			DisposeAndNull(ref m_plevents);
		}

		/// <summary>
		/// Disposes and resets the field only when it is set, so a second Dispose call does
		/// nothing.
		/// </summary>
		static void DisposeAndNull<T>(ref T t) where T : IDisposable
		{
			if (t != null)
			{
				t.Dispose();
				t = default(T);
			}
		}
	}
}
