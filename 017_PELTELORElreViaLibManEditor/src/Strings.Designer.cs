namespace _3S.ElreVia.LibManEditor {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_3S.ElreVia.LibManEditor.Strings", typeof(Strings).Assembly);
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
        
        internal static string EnableRepositoryDialogFeatureSettingsProvider_Name {
            get {
                return ResourceManager.GetString("EnableRepositoryDialogFeatureSettingsProvider_Name", resourceCulture);
            }
        }
        
        internal static string EnableRepositoryDialogFeatureSettingsProvider_Description {
            get {
                return ResourceManager.GetString("EnableRepositoryDialogFeatureSettingsProvider_Description", resourceCulture);
            }
        }
        
        internal static string FeatureGroupProvider_Name {
            get {
                return ResourceManager.GetString("FeatureGroupProvider_Name", resourceCulture);
            }
        }
        
        internal static string HideSystemLibrariesFeatureSettingsProvider_Name {
            get {
                return ResourceManager.GetString("HideSystemLibrariesFeatureSettingsProvider_Name", resourceCulture);
            }
        }
        
        internal static string HideSystemLibrariesFeatureSettingsProvider_Description {
            get {
                return ResourceManager.GetString("HideSystemLibrariesFeatureSettingsProvider_Description", resourceCulture);
            }
        }
    }
}
