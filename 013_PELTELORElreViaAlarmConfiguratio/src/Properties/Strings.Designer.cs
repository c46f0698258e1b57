namespace _3S.ElreVia.AlarmConfigurationObjects {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_3S.ElreVia.AlarmConfigurationObjects.Strings", typeof(Strings).Assembly);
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

        internal static string AlarmClassObject_Name {
            get {
                return ResourceManager.GetString("AlarmClassObject_Name", resourceCulture);
            }
        }

        internal static string AlarmConfigurationDescriptionDownload_SyncProviderName {
            get {
                return ResourceManager.GetString("AlarmConfigurationDescriptionDownload_SyncProviderName", resourceCulture);
            }
        }

        internal static string AlarmConfigurationIdGenOverflow_Error {
            get {
                return ResourceManager.GetString("AlarmConfigurationIdGenOverflow_Error", resourceCulture);
            }
        }

        internal static string AlarmConfigurationObject_Name {
            get {
                return ResourceManager.GetString("AlarmConfigurationObject_Name", resourceCulture);
            }
        }

        internal static string AlarmGroupObject_Name {
            get {
                return ResourceManager.GetString("AlarmGroupObject_Name", resourceCulture);
            }
        }

        internal static string AlarmInstanceCheck_Information_Added {
            get {
                return ResourceManager.GetString("AlarmInstanceCheck_Information_Added", resourceCulture);
            }
        }

        internal static string AlarmInstanceCheck_Information_Added_WithAGTs {
            get {
                return ResourceManager.GetString("AlarmInstanceCheck_Information_Added_WithAGTs", resourceCulture);
            }
        }

        internal static string AlarmInstanceCheck_Information_Changed {
            get {
                return ResourceManager.GetString("AlarmInstanceCheck_Information_Changed", resourceCulture);
            }
        }

        internal static string AlarmInstanceCheck_Information_Count {
            get {
                return ResourceManager.GetString("AlarmInstanceCheck_Information_Count", resourceCulture);
            }
        }

        internal static string AlarmInstanceCheck_Information_Remove {
            get {
                return ResourceManager.GetString("AlarmInstanceCheck_Information_Remove", resourceCulture);
            }
        }

        internal static string AlarmInstanceCheck_Warning_TemplateNotFound {
            get {
                return ResourceManager.GetString("AlarmInstanceCheck_Warning_TemplateNotFound", resourceCulture);
            }
        }

        internal static string AlarmInstanceService_Exception_CompilationFailed {
            get {
                return ResourceManager.GetString("AlarmInstanceService_Exception_CompilationFailed", resourceCulture);
            }
        }

        internal static string AlarmInstanceService_Exception_IAlarmConfigurationObject {
            get {
                return ResourceManager.GetString("AlarmInstanceService_Exception_IAlarmConfigurationObject", resourceCulture);
            }
        }

        internal static string AlarmInstanceService_Exception_LatchVarChangedAborted {
            get {
                return ResourceManager.GetString("AlarmInstanceService_Exception_LatchVarChangedAborted", resourceCulture);
            }
        }

        internal static string AlarmManagementMessageCategory_Text {
            get {
                return ResourceManager.GetString("AlarmManagementMessageCategory_Text", resourceCulture);
            }
        }

        internal static string AlarmObjectInternalIDNotUnique_Error {
            get {
                return ResourceManager.GetString("AlarmObjectInternalIDNotUnique_Error", resourceCulture);
            }
        }

        internal static string AlarmSettingsError {
            get {
                return ResourceManager.GetString("AlarmSettingsError", resourceCulture);
            }
        }

        internal static string AlarmStorageObjectNotFound_Error {
            get {
                return ResourceManager.GetString("AlarmStorageObjectNotFound_Error", resourceCulture);
            }
        }

        internal static string AlarmStorageObject_Name {
            get {
                return ResourceManager.GetString("AlarmStorageObject_Name", resourceCulture);
            }
        }

        internal static string AlarmTemplateInstance_VariableNotDefined {
            get {
                return ResourceManager.GetString("AlarmTemplateInstance_VariableNotDefined", resourceCulture);
            }
        }

        internal static string ChangeMaximumNumberOfLatchVariables_Message {
            get {
                return ResourceManager.GetString("ChangeMaximumNumberOfLatchVariables_Message", resourceCulture);
            }
        }

        internal static string DownloadAlarmConfigurationDescription_SyncFileDescription {
            get {
                return ResourceManager.GetString("DownloadAlarmConfigurationDescription_SyncFileDescription", resourceCulture);
            }
        }

        internal static string DuplicateAlarmClassDetected_Error {
            get {
                return ResourceManager.GetString("DuplicateAlarmClassDetected_Error", resourceCulture);
            }
        }

        internal static string NoAlarmStorageConfigured_Error {
            get {
                return ResourceManager.GetString("NoAlarmStorageConfigured_Error", resourceCulture);
            }
        }

        internal static string OnlyPreview_Warning {
            get {
                return ResourceManager.GetString("OnlyPreview_Warning", resourceCulture);
            }
        }

        internal static string UnknownAlarmClassDetected_Error {
            get {
                return ResourceManager.GetString("UnknownAlarmClassDetected_Error", resourceCulture);
            }
        }
    }
}
