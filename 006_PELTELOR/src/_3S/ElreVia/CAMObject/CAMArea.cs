/*
 * Holds a cam's data region as a master range and a slave range, and decides where cam objects may
 * be created. CAMArea keeps four doubles marked for serialization; the default constructor sets
 * both ranges to 0 to 360, and Clone rebuilds the area through the four-argument constructor.
 * CAMObjectPermissionSM handles two cases. With no parent, it requires a primary project whose
 * path ends in "library", ignoring case. With a parent, that parent must implement
 * IApplicationObject and have a device object at or above it with motion enabled.
 */
using System;

using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Messages;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;

using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.PlcLogicObject;

using _3S.ElreVia.Utilities;
using _3S.ElreVia.Controls;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Data region "Area"
	/// </summary>
	[TypeGuid("{D33A766F-2682-46e4-9246-C08C4C59ED7E}"), StorageVersion("3.3.0.0")]
	public class CAMArea : GenericObject2, ICAMArea
	{
		[DefaultSerialization("dMasterStart"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _dMasterStart;

		[DefaultSerialization("dMasterEnd"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _dMasterEnd;

		[DefaultSerialization("dSlaveStart"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _dSlaveStart;

		[DefaultSerialization("dSlaveEnd"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _dSlaveEnd;

		public CAMArea()
		{
			_dMasterStart = 0;
			_dMasterEnd = 360;
			_dSlaveStart = 0;
			_dSlaveEnd = 360;
		}

		/// <summary>
		/// Arguments come as master start, slave start, master end, slave end, not as two ranges;
		/// Clone passes them in this same order.
		/// </summary>
		public CAMArea(double dMasterStart, double dSlaveStart, double dMasterEnd, double dSlaveEnd)
		{
			_dMasterStart = dMasterStart;
			_dMasterEnd = dMasterEnd;
			_dSlaveStart = dSlaveStart;
			_dSlaveEnd = dSlaveEnd;
		}

		public double dMasterStart
		{
			get { return _dMasterStart; }
			set { _dMasterStart = value; }
		}

		public double dMasterEnd
		{
			get { return _dMasterEnd; }
			set { _dMasterEnd = value; }
		}

		public double dSlaveStart
		{
			get { return _dSlaveStart; }
			set { _dSlaveStart = value; }
		}

		public double dSlaveEnd
		{
			get { return _dSlaveEnd; }
			set { _dSlaveEnd = value; }
		}

		public override object Clone()
		{
			return new CAMArea(this.dMasterStart, this.dSlaveStart, this.dMasterEnd, this.dSlaveEnd);
		}
	}

	[TypeGuid("{8E1732EB-19E7-4EDC-86BC-027A33D94AE4}"), SystemInterface("PELTELOR.ElreVia.CAMObject.ICAMObjectPermission")]
	public class CAMObjectPermissionSM : ICAMObjectPermission
	{
		public bool AllowCreationBelow(IObject parentObj)
		{
			if (parentObj == null)
			{
				IProject projLibrary = APEnvironment.Engine.Projects.PrimaryProject;
				return projLibrary != null && projLibrary.Path.EndsWith("library", StringComparison.InvariantCultureIgnoreCase);
			}

			// The search starts at parentObj itself. A null result casts to null and gives false,
			// but a found device that does not implement IDeviceObject5 makes the cast throw.
			IDeviceObject5 devObj = (IDeviceObject5)Common.FindDeviceObject(parentObj);
			string ifIecApp = typeof(IApplicationObject).FullName;
			return devObj != null && ReflectionHelper.CheckImplementsInterface(parentObj, ifIecApp) && !Common.IsMotionDisabled(devObj);
		}
	}
}
