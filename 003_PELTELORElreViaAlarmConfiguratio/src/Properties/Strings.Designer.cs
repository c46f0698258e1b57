namespace _3S.ElreVia.AlarmConfigurationEditors {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_3S.ElreVia.AlarmConfigurationEditors.Strings", typeof(Strings).Assembly);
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

        internal static string AlarmClassCompare_Archiving {
            get {
                return ResourceManager.GetString("AlarmClassCompare_Archiving", resourceCulture);
            }
        }

        internal static string AlarmClassCompare_Font {
            get {
                return ResourceManager.GetString("AlarmClassCompare_Font", resourceCulture);
            }
        }

        internal static string AlarmConfigCommandCategory_Text {
            get {
                return ResourceManager.GetString("AlarmConfigCommandCategory_Text", resourceCulture);
            }
        }

        internal static string AlarmConfigCompare_AlarmInstances {
            get {
                return ResourceManager.GetString("AlarmConfigCompare_AlarmInstances", resourceCulture);
            }
        }

        internal static string AlarmConfigCompare_CheckAlarmInstances {
            get {
                return ResourceManager.GetString("AlarmConfigCompare_CheckAlarmInstances", resourceCulture);
            }
        }

        internal static string AlarmGroupCompare_Deactivation {
            get {
                return ResourceManager.GetString("AlarmGroupCompare_Deactivation", resourceCulture);
            }
        }

        internal static string AlarmGroupCompare_Storage {
            get {
                return ResourceManager.GetString("AlarmGroupCompare_Storage", resourceCulture);
            }
        }

        internal static string AlarmGroupCompare_TextList {
            get {
                return ResourceManager.GetString("AlarmGroupCompare_TextList", resourceCulture);
            }
        }

        internal static string AlarmGroupObject_Name {
            get {
                return ResourceManager.GetString("AlarmGroupObject_Name", resourceCulture);
            }
        }

        internal static string AlarmGroupTemplateObject_Name {
            get {
                return ResourceManager.GetString("AlarmGroupTemplateObject_Name", resourceCulture);
            }
        }

        internal static string AlarmGroupView_AddAlarm {
            get {
                return ResourceManager.GetString("AlarmGroupView_AddAlarm", resourceCulture);
            }
        }

        internal static string AlarmGroupView_AlarmClass {
            get {
                return ResourceManager.GetString("AlarmGroupView_AlarmClass", resourceCulture);
            }
        }

        internal static string AlarmGroupView_Expression {
            get {
                return ResourceManager.GetString("AlarmGroupView_Expression", resourceCulture);
            }
        }

        internal static string AlarmGroupView_Message {
            get {
                return ResourceManager.GetString("AlarmGroupView_Message", resourceCulture);
            }
        }

        internal static string AlarmGroupView_Observation {
            get {
                return ResourceManager.GetString("AlarmGroupView_Observation", resourceCulture);
            }
        }

        internal static string AlarmGroupView_RemoveAlarm {
            get {
                return ResourceManager.GetString("AlarmGroupView_RemoveAlarm", resourceCulture);
            }
        }

        internal static string AlarmInstanceDiffNoInstances {
            get {
                return ResourceManager.GetString("AlarmInstanceDiffNoInstances", resourceCulture);
            }
        }

        internal static string AlarmInstanceModel_Create {
            get {
                return ResourceManager.GetString("AlarmInstanceModel_Create", resourceCulture);
            }
        }

        internal static string AlarmInstanceModel_Variable {
            get {
                return ResourceManager.GetString("AlarmInstanceModel_Variable", resourceCulture);
            }
        }

        internal static string AlarmManagerView_Name {
            get {
                return ResourceManager.GetString("AlarmManagerView_Name", resourceCulture);
            }
        }

        internal static string AlarmManagerView_UpdateInstances {
            get {
                return ResourceManager.GetString("AlarmManagerView_UpdateInstances", resourceCulture);
            }
        }

        internal static string ChangeAlarmGroupCommandDescription {
            get {
                return ResourceManager.GetString("ChangeAlarmGroupCommandDescription", resourceCulture);
            }
        }

        internal static string ChangeAlarmGroupCommandName {
            get {
                return ResourceManager.GetString("ChangeAlarmGroupCommandName", resourceCulture);
            }
        }

        internal static string ChangeAlarmGroupInstanceTreeTableNodeAction_Description {
            get {
                return ResourceManager.GetString("ChangeAlarmGroupInstanceTreeTableNodeAction_Description", resourceCulture);
            }
        }

        internal static string ChangeAlarmGroupTemplateInstanceTreeTableNodeAction_Description {
            get {
                return ResourceManager.GetString("ChangeAlarmGroupTemplateInstanceTreeTableNodeAction_Description", resourceCulture);
            }
        }

        internal static string ChangeCreateAlarmInstanceTreeTableNodeAction_Description {
            get {
                return ResourceManager.GetString("ChangeCreateAlarmInstanceTreeTableNodeAction_Description", resourceCulture);
            }
        }

        internal static string CompareAlarmTaskActive {
            get {
                return ResourceManager.GetString("CompareAlarmTaskActive", resourceCulture);
            }
        }

        internal static string CompareAlarmTaskInterval {
            get {
                return ResourceManager.GetString("CompareAlarmTaskInterval", resourceCulture);
            }
        }

        internal static string CompareAlarmTaskPriority {
            get {
                return ResourceManager.GetString("CompareAlarmTaskPriority", resourceCulture);
            }
        }

        internal static string CompareAlarmTaskSettings {
            get {
                return ResourceManager.GetString("CompareAlarmTaskSettings", resourceCulture);
            }
        }

        internal static string CompareAssignInactiveTimestamps {
            get {
                return ResourceManager.GetString("CompareAssignInactiveTimestamps", resourceCulture);
            }
        }

        internal static string CompareChangeStateToNormal {
            get {
                return ResourceManager.GetString("CompareChangeStateToNormal", resourceCulture);
            }
        }

        internal static string FileLimit_Name {
            get {
                return ResourceManager.GetString("FileLimit_Name", resourceCulture);
            }
        }

        internal static string GlobalUniqueAlarmIds {
            get {
                return ResourceManager.GetString("GlobalUniqueAlarmIds", resourceCulture);
            }
        }

        internal static string NoFound_Text {
            get {
                return ResourceManager.GetString("NoFound_Text", resourceCulture);
            }
        }

        internal static string NotExisting {
            get {
                return ResourceManager.GetString("NotExisting", resourceCulture);
            }
        }

        internal static string TextListNotEditable {
            get {
                return ResourceManager.GetString("TextListNotEditable", resourceCulture);
            }
        }

        internal static string ToggleCreateCommandDescription {
            get {
                return ResourceManager.GetString("ToggleCreateCommandDescription", resourceCulture);
            }
        }

        internal static string ToggleCreateCommandName {
            get {
                return ResourceManager.GetString("ToggleCreateCommandName", resourceCulture);
            }
        }

        internal static string ToggleCreateCommandStateSelect {
            get {
                return ResourceManager.GetString("ToggleCreateCommandStateSelect", resourceCulture);
            }
        }

        internal static string ToggleCreateCommandStateUnselect {
            get {
                return ResourceManager.GetString("ToggleCreateCommandStateUnselect", resourceCulture);
            }
        }
    }
}
