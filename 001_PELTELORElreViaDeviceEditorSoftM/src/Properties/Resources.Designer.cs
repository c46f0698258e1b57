namespace _3S.ElreVia.DeviceEditorSoftMotion.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("_3S.ElreVia.DeviceEditorSoftMotion.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Icon Application {
            get {
                return (global::System.Drawing.Icon)ResourceManager.GetObject("Application");
            }
        }
        
        internal static global::System.Drawing.Icon AxisGroupObject {
            get {
                return (global::System.Drawing.Icon)ResourceManager.GetObject("AxisGroupObject");
            }
        }
        
        internal static global::System.Drawing.Icon Error {
            get {
                return (global::System.Drawing.Icon)ResourceManager.GetObject("Error");
            }
        }
        
        internal static global::System.Drawing.Icon SoftMotion {
            get {
                return (global::System.Drawing.Icon)ResourceManager.GetObject("SoftMotion");
            }
        }
    }
}
