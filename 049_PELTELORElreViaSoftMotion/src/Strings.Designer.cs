namespace _3S.ElreVia.SoftMotion {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_3S.ElreVia.SoftMotion.Strings", typeof(Strings).Assembly);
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
        
        internal static string Cmd_EnableSoftMotion_Name {
            get {
                return ResourceManager.GetString("Cmd_EnableSoftMotion_Name", resourceCulture);
            }
        }
        
        internal static string Cmd_EnableSoftMotion_Desc {
            get {
                return ResourceManager.GetString("Cmd_EnableSoftMotion_Desc", resourceCulture);
            }
        }
        
        internal static string Cmd_DisableSoftMotion_Name {
            get {
                return ResourceManager.GetString("Cmd_DisableSoftMotion_Name", resourceCulture);
            }
        }
        
        internal static string Cmd_DisableSoftMotion_Desc {
            get {
                return ResourceManager.GetString("Cmd_DisableSoftMotion_Desc", resourceCulture);
            }
        }
        
        internal static string Err_EnableSM_Failed {
            get {
                return ResourceManager.GetString("Err_EnableSM_Failed", resourceCulture);
            }
        }
        
        internal static string Err_EnableSM_InvalidArgs {
            get {
                return ResourceManager.GetString("Err_EnableSM_InvalidArgs", resourceCulture);
            }
        }
        
        internal static string Err_DisableSM_Failed {
            get {
                return ResourceManager.GetString("Err_DisableSM_Failed", resourceCulture);
            }
        }
        
        internal static string Err_DisableSM_InvalidArgs {
            get {
                return ResourceManager.GetString("Err_DisableSM_InvalidArgs", resourceCulture);
            }
        }
        
        internal static string MessageCatSoftMotionText {
            get {
                return ResourceManager.GetString("MessageCatSoftMotionText", resourceCulture);
            }
        }
    }
}

namespace ElreVia.SoftMotion.Resources {
}
