namespace _3S.ElreVia.AxisGroupObject {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PELTELOR.ElreVia.AxisGroupObject.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Attribute_KinAxes_Desc {
            get {
                return ResourceManager.GetString("Attribute_KinAxes_Desc", resourceCulture);
            }
        }
        
        internal static string Attribute_KinLibDoc_Desc {
            get {
                return ResourceManager.GetString("Attribute_KinLibDoc_Desc", resourceCulture);
            }
        }
        
        internal static string Attribute_KinParamRange_Desc {
            get {
                return ResourceManager.GetString("Attribute_KinParamRange_Desc", resourceCulture);
            }
        }
        
        internal static string Attribute_KinParamUnit_Desc {
            get {
                return ResourceManager.GetString("Attribute_KinParamUnit_Desc", resourceCulture);
            }
        }
        
        internal static string Cmd_CreatePlanningTask_Desc {
            get {
                return ResourceManager.GetString("Cmd_CreatePlanningTask_Desc", resourceCulture);
            }
        }
        
        internal static string Cmd_CreatePlanningTask_Name {
            get {
                return ResourceManager.GetString("Cmd_CreatePlanningTask_Name", resourceCulture);
            }
        }
        
        internal static string Err_CannotDetermineRamptype_1 {
            get {
                return ResourceManager.GetString("Err_CannotDetermineRamptype_1", resourceCulture);
            }
        }
        
        internal static string Err_DifferentBusTask_2 {
            get {
                return ResourceManager.GetString("Err_DifferentBusTask_2", resourceCulture);
            }
        }
        
        internal static string Err_DuplicateAxisMapping {
            get {
                return ResourceManager.GetString("Err_DuplicateAxisMapping", resourceCulture);
            }
        }
        
        internal static string Err_InvalidRangeSyntax_1 {
            get {
                return ResourceManager.GetString("Err_InvalidRangeSyntax_1", resourceCulture);
            }
        }
        
        internal static string Err_KinematicFBNotFound_1 {
            get {
                return ResourceManager.GetString("Err_KinematicFBNotFound_1", resourceCulture);
            }
        }
        
        internal static string Err_KinematicsNotConfigured {
            get {
                return ResourceManager.GetString("Err_KinematicsNotConfigured", resourceCulture);
            }
        }
        
        internal static string Err_MissingAxisMapping {
            get {
                return ResourceManager.GetString("Err_MissingAxisMapping", resourceCulture);
            }
        }
        
        internal static string Err_ParamNotFound_2 {
            get {
                return ResourceManager.GetString("Err_ParamNotFound_2", resourceCulture);
            }
        }
        
        internal static string Err_ParamNotInRange_2 {
            get {
                return ResourceManager.GetString("Err_ParamNotInRange_2", resourceCulture);
            }
        }
        
        internal static string Err_PlanningTaskEqualsBusTask_2 {
            get {
                return ResourceManager.GetString("Err_PlanningTaskEqualsBusTask_2", resourceCulture);
            }
        }
        
        internal static string Err_PlanningTaskNotFound_2 {
            get {
                return ResourceManager.GetString("Err_PlanningTaskNotFound_2", resourceCulture);
            }
        }
        
        internal static string Err_PlanningTaskNotSet_1 {
            get {
                return ResourceManager.GetString("Err_PlanningTaskNotSet_1", resourceCulture);
            }
        }
        
        internal static string Err_TaskPlanningPrioTooHigh_4 {
            get {
                return ResourceManager.GetString("Err_TaskPlanningPrioTooHigh_4", resourceCulture);
            }
        }
        
        internal static string Err_TaskPlanningWatchdog_2 {
            get {
                return ResourceManager.GetString("Err_TaskPlanningWatchdog_2", resourceCulture);
            }
        }
        
        internal static string Err_TaskPrioInvalid_3 {
            get {
                return ResourceManager.GetString("Err_TaskPrioInvalid_3", resourceCulture);
            }
        }
        
        internal static string Err_UnsupportedRamptype_2 {
            get {
                return ResourceManager.GetString("Err_UnsupportedRamptype_2", resourceCulture);
            }
        }
        
        internal static string Err_WrongNumAxes_3 {
            get {
                return ResourceManager.GetString("Err_WrongNumAxes_3", resourceCulture);
            }
        }
        
        internal static string Error_KinAxes_ExpectedCommaSeparatedList {
            get {
                return ResourceManager.GetString("Error_KinAxes_ExpectedCommaSeparatedList", resourceCulture);
            }
        }
        
        internal static string Error_KinLibDoc_ExpectedNoValue {
            get {
                return ResourceManager.GetString("Error_KinLibDoc_ExpectedNoValue", resourceCulture);
            }
        }
        
        internal static string Info_RelatedPos {
            get {
                return ResourceManager.GetString("Info_RelatedPos", resourceCulture);
            }
        }
        
        internal static string ObjectDescription {
            get {
                return ResourceManager.GetString("ObjectDescription", resourceCulture);
            }
        }
        
        internal static string ObjectName {
            get {
                return ResourceManager.GetString("ObjectName", resourceCulture);
            }
        }
        
        internal static string Pos_MappingText_2 {
            get {
                return ResourceManager.GetString("Pos_MappingText_2", resourceCulture);
            }
        }
        
        internal static string Pos_ParamText_2 {
            get {
                return ResourceManager.GetString("Pos_ParamText_2", resourceCulture);
            }
        }
        
        internal static string Pos_PlanningTask_1 {
            get {
                return ResourceManager.GetString("Pos_PlanningTask_1", resourceCulture);
            }
        }
    }
}
