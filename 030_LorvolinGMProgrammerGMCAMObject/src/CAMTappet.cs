/*
 * Holds a position x on the cam with one action for the positive pass and one for the negative
 * pass. A new tappet defaults to x = 0, with the positive action On and the negative action Off.
 * The full constructor and Clone copy the actions, while the property setters keep the given
 * instance.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
	/// <summary>
	/// Summary description for CAMTappet.
	/// </summary>
	[TypeGuid("{A685FF83-19DA-4003-91E4-2B779159BFCF}")]
	[StorageVersion("1.0.0.0")]
	public class CAMTappet : GenericObject2, ICAMTappet	{

		[DefaultSerialization("x")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.ValueCopy)]

		protected double x;

		[DefaultSerialization("PositivePass")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.DeepCopyClone)]

		protected CAMTappetAction posPass;

		[DefaultSerialization("NegativePass")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.DeepCopyClone)]

		protected CAMTappetAction negPass;

		public CAMTappet()
		{
			x = 0;
			posPass = new CAMTappetAction();
			negPass = new CAMTappetAction( CAMTappetActionType.Off );
		}

		/// <summary>
		/// The actions are cloned, so later changes to the arguments do not reach this tappet. A
		/// null action throws when Clone is called on it.
		/// </summary>
		public CAMTappet( double x, CAMTappetAction posPass, CAMTappetAction negPass )
		{
			this.x = x;
			this.posPass = (CAMTappetAction)posPass.Clone();
			this.negPass = (CAMTappetAction)negPass.Clone();
		}

		#region ICAMTappet Members
		public double X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		public ICAMTappetAction PositivePass
		{
			get
			{
				return this.posPass;
			}
			// Stores the given instance without copying it. The value must be a CAMTappetAction,
			// or the cast throws.
			set
			{
				this.posPass = (CAMTappetAction)value;
			}
		}

		public ICAMTappetAction NegativePass
		{
			get
			{
				return this.negPass;
			}
			set
			{
				this.negPass = (CAMTappetAction)value;
			}
		}
		#endregion

		/// <summary>
		/// Equal when x matches exactly and both pass actions have the same action type.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(!(obj is ICAMTappet))
				return false;

			CAMTappet el = ((CAMTappet)obj);
			if(x == el.x
				&& this.posPass.Equals ( el.posPass )
				&& this.negPass.Equals ( el.negPass ) )
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Going through the full constructor clones both actions.
		/// </summary>
		public override object Clone()
		{
			return new CAMTappet( x, posPass, negPass );
		}
	}//Class
}//NameSpace
