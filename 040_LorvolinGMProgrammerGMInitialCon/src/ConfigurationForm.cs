/*
 * Declares enums for motor kind, axis kind and side direction, and a class that holds a text box,
 * its error provider, one value of each enum and a numeric parameter id.
 */
#region Using directives

using System.Windows.Forms;

#endregion

namespace Lorvolin.GMProgrammer.GMInitialConfiguration {
	public enum MotorType {
		Rotary,
		Linear
	}

	public enum AxisType {
		VirtualMode,
		Modulo,
		Finite
	}

	public enum Direction
	{
		Top,
		Bottom,
		Left,
		Right
	}


	class EditControlInfo {
		public TextBox TextBox { get; set; }
		public ErrorProvider ErrorProvider { get; set; }
		public MotorType MotorType { get; set; }
		public AxisType AxisType { get; set; }
		public Direction ElementDirection { get; set; }
		public long ParameterId { get; set; }
	}
}
