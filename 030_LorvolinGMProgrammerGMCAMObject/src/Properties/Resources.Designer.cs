namespace Lorvolin.GMProgrammer.GMCAMObject.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lorvolin.GMProgrammer.GMCAMObject.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string ObjectsMustBeDeleted {
            get {
                return ResourceManager.GetString("ObjectsMustBeDeleted", resourceCulture);
            }
        }
        
        internal static string CamObject_GroupFormErr {
            get {
                return ResourceManager.GetString("CamObject_GroupFormErr", resourceCulture);
            }
        }
        
        internal static string CamObject_ValueCheckErr {
            get {
                return ResourceManager.GetString("CamObject_ValueCheckErr", resourceCulture);
            }
        }
        
        internal static string GMCamObjectName {
            get {
                return ResourceManager.GetString("GMCamObjectName", resourceCulture);
            }
        }
        
        internal static string GMCamObjectDescription {
            get {
                return ResourceManager.GetString("GMCamObjectDescription", resourceCulture);
            }
        }
        
        internal static string CamPropertiesName {
            get {
                return ResourceManager.GetString("CamPropertiesName", resourceCulture);
            }
        }
        
        internal static string CamPropertiesDescription {
            get {
                return ResourceManager.GetString("CamPropertiesDescription", resourceCulture);
            }
        }
    }
}
