/*
 * Wraps a single tappet action type. It is kept as an int so it serializes under "Type", and the
 * property converts it to and from CAMTappetActionType. A new instance defaults to On.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
	/// <summary>
	/// Summary description for CAMTappetAction.
	/// </summary>
	[TypeGuid("{8A63DF41-46AA-4A10-A3CC-560BFAE9AAF8}")]
	[StorageVersion("1.0.0.0")]
	public class CAMTappetAction : GenericObject2, ICAMTappetAction
	{
		[DefaultSerialization("Type")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.ValueCopy)]

		protected int actionType;

		public CAMTappetAction()
		{
			actionType = (int)CAMTappetActionType.On;
		}

		public CAMTappetAction( CAMTappetActionType ctat )
		{
			actionType = (int)ctat;
		}

		#region ICAMTappetAction Members
		public CAMTappetActionType ActionType
		{
			get
			{
				return (CAMTappetActionType)actionType;
			}
			set
			{
				actionType = (int)value;
			}
		}
		#endregion

		public override bool Equals(object obj)
		{
			// Compares only the action type. The cast has no type check, so obj must be a
			// CAMTappetAction.
			return ( this.actionType == ( ( CAMTappetAction ) obj ).actionType );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
	}//Class
}//NameSpace
