namespace _3S.ElreVia.DeviceEditorSoftMotion {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_3S.ElreVia.DeviceEditorSoftMotion.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Acceleration {
            get {
                return ResourceManager.GetString("Acceleration", resourceCulture);
            }
        }
        
        internal static string ActValue {
            get {
                return ResourceManager.GetString("ActValue", resourceCulture);
            }
        }
        
        internal static string Axes {
            get {
                return ResourceManager.GetString("Axes", resourceCulture);
            }
        }
        
        internal static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }
        
        internal static string AxisGroups {
            get {
                return ResourceManager.GetString("AxisGroups", resourceCulture);
            }
        }
        
        internal static string CNCInterpolators {
            get {
                return ResourceManager.GetString("CNCInterpolators", resourceCulture);
            }
        }
        
        internal static string Err_NegativeNotAllowed {
            get {
                return ResourceManager.GetString("Err_NegativeNotAllowed", resourceCulture);
            }
        }
        
        internal static string Err_NotAREAL {
            get {
                return ResourceManager.GetString("Err_NotAREAL", resourceCulture);
            }
        }
        
        internal static string Err_PeriodNotWholeIncrements_1 {
            get {
                return ResourceManager.GetString("Err_PeriodNotWholeIncrements_1", resourceCulture);
            }
        }
        
        internal static string Err_PositiveIntegerRequired {
            get {
                return ResourceManager.GetString("Err_PositiveIntegerRequired", resourceCulture);
            }
        }
        
        internal static string Err_ValueRequired {
            get {
                return ResourceManager.GetString("Err_ValueRequired", resourceCulture);
            }
        }
        
        internal static string Err_ZeroNotAllowed {
            get {
                return ResourceManager.GetString("Err_ZeroNotAllowed", resourceCulture);
            }
        }
        
        internal static string Instance {
            get {
                return ResourceManager.GetString("Instance", resourceCulture);
            }
        }
        
        internal static string Instances {
            get {
                return ResourceManager.GetString("Instances", resourceCulture);
            }
        }
        
        internal static string Mapping_AutomaticButton {
            get {
                return ResourceManager.GetString("Mapping_AutomaticButton", resourceCulture);
            }
        }
        
        internal static string Mapping_AutomaticNotPossible {
            get {
                return ResourceManager.GetString("Mapping_AutomaticNotPossible", resourceCulture);
            }
        }
        
        internal static string Mapping_AutomaticSet_1 {
            get {
                return ResourceManager.GetString("Mapping_AutomaticSet_1", resourceCulture);
            }
        }
        
        internal static string Mapping_CAN_DeviceConnectorNot3_0 {
            get {
                return ResourceManager.GetString("Mapping_CAN_DeviceConnectorNot3_0", resourceCulture);
            }
        }
        
        internal static string Mapping_CAN_DeviceConnectorNotFound_1 {
            get {
                return ResourceManager.GetString("Mapping_CAN_DeviceConnectorNotFound_1", resourceCulture);
            }
        }
        
        internal static string Mapping_CAN_RemoteDeviceNotFound_1 {
            get {
                return ResourceManager.GetString("Mapping_CAN_RemoteDeviceNotFound_1", resourceCulture);
            }
        }
        
        internal static string Mapping_CAN_UnexpectedDeviceType_2 {
            get {
                return ResourceManager.GetString("Mapping_CAN_UnexpectedDeviceType_2", resourceCulture);
            }
        }
        
        internal static string Mapping_Inputs {
            get {
                return ResourceManager.GetString("Mapping_Inputs", resourceCulture);
            }
        }
        
        internal static string Mapping_Object {
            get {
                return ResourceManager.GetString("Mapping_Object", resourceCulture);
            }
        }
        
        internal static string Mapping_Outputs {
            get {
                return ResourceManager.GetString("Mapping_Outputs", resourceCulture);
            }
        }
        
        internal static string MessageCatMappingText {
            get {
                return ResourceManager.GetString("MessageCatMappingText", resourceCulture);
            }
        }
        
        internal static string NumberOfAxes {
            get {
                return ResourceManager.GetString("NumberOfAxes", resourceCulture);
            }
        }
        
        internal static string NumberOfAxisGroupsAndCNCInterpolators {
            get {
                return ResourceManager.GetString("NumberOfAxisGroupsAndCNCInterpolators", resourceCulture);
            }
        }
        
        internal static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        internal static string RealAxes {
            get {
                return ResourceManager.GetString("RealAxes", resourceCulture);
            }
        }
        
        internal static string ScalingMappingPageName {
            get {
                return ResourceManager.GetString("ScalingMappingPageName", resourceCulture);
            }
        }
        
        internal static string Scaling_GearOutputTurns {
            get {
                return ResourceManager.GetString("Scaling_GearOutputTurns", resourceCulture);
            }
        }
        
        internal static string Scaling_Increments {
            get {
                return ResourceManager.GetString("Scaling_Increments", resourceCulture);
            }
        }
        
        internal static string Scaling_MotorTurns {
            get {
                return ResourceManager.GetString("Scaling_MotorTurns", resourceCulture);
            }
        }
        
        internal static string Scaling_RatioDenominator {
            get {
                return ResourceManager.GetString("Scaling_RatioDenominator", resourceCulture);
            }
        }
        
        internal static string Scaling_RatioNumerator {
            get {
                return ResourceManager.GetString("Scaling_RatioNumerator", resourceCulture);
            }
        }
        
        internal static string Scaling_SetInDrive {
            get {
                return ResourceManager.GetString("Scaling_SetInDrive", resourceCulture);
            }
        }
        
        internal static string Scaling_ToGearOutputTurns {
            get {
                return ResourceManager.GetString("Scaling_ToGearOutputTurns", resourceCulture);
            }
        }
        
        internal static string Scaling_ToMotorTurns {
            get {
                return ResourceManager.GetString("Scaling_ToMotorTurns", resourceCulture);
            }
        }
        
        internal static string Scaling_ToUnits {
            get {
                return ResourceManager.GetString("Scaling_ToUnits", resourceCulture);
            }
        }
        
        internal static string SetValue {
            get {
                return ResourceManager.GetString("SetValue", resourceCulture);
            }
        }
        
        internal static string SoftMotion {
            get {
                return ResourceManager.GetString("SoftMotion", resourceCulture);
            }
        }
        
        internal static string SoftMotionLightPageName {
            get {
                return ResourceManager.GetString("SoftMotionLightPageName", resourceCulture);
            }
        }
        
        internal static string TheMaximumOfTheNumberOfRealAndVirtualAxes {
            get {
                return ResourceManager.GetString("TheMaximumOfTheNumberOfRealAndVirtualAxes", resourceCulture);
            }
        }
        
        internal static string TheSoftMotionVersionHasToBeAtLeast {
            get {
                return ResourceManager.GetString("TheSoftMotionVersionHasToBeAtLeast", resourceCulture);
            }
        }
        
        internal static string TheSumOfTheNumberOfAxisGroupsAndCNCInterpolators {
            get {
                return ResourceManager.GetString("TheSumOfTheNumberOfAxisGroupsAndCNCInterpolators", resourceCulture);
            }
        }
        
        internal static string Torque {
            get {
                return ResourceManager.GetString("Torque", resourceCulture);
            }
        }
        
        internal static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        internal static string Velocity {
            get {
                return ResourceManager.GetString("Velocity", resourceCulture);
            }
        }
        
        internal static string VirtualAxes {
            get {
                return ResourceManager.GetString("VirtualAxes", resourceCulture);
            }
        }
    }
}
