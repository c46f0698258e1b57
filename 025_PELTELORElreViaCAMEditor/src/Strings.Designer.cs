namespace _3S.ElreVia.CAMEditor {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("_3S.ElreVia.CAMEditor.Strings", typeof(Strings).Assembly);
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

        internal static string A_Description {
            get {
                return ResourceManager.GetString("A_Description", resourceCulture);
            }
        }

        internal static string Acceleration_Parameter_Description {
            get {
                return ResourceManager.GetString("Acceleration_Parameter_Description", resourceCulture);
            }
        }

        internal static string CamCategoryDescription {
            get {
                return ResourceManager.GetString("CamCategoryDescription", resourceCulture);
            }
        }

        internal static string CamCategoryText {
            get {
                return ResourceManager.GetString("CamCategoryText", resourceCulture);
            }
        }

        internal static string CamEditorFactory_Description {
            get {
                return ResourceManager.GetString("CamEditorFactory_Description", resourceCulture);
            }
        }

        internal static string CamEditorFactory_Name {
            get {
                return ResourceManager.GetString("CamEditorFactory_Name", resourceCulture);
            }
        }

        internal static string CouldNotWriteASCIIFile {
            get {
                return ResourceManager.GetString("CouldNotWriteASCIIFile", resourceCulture);
            }
        }

        internal static string ErrorCheckOpenCamEditor {
            get {
                return ResourceManager.GetString("ErrorCheckOpenCamEditor", resourceCulture);
            }
        }

        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        internal static string Graph_MasterPos {
            get {
                return ResourceManager.GetString("Graph_MasterPos", resourceCulture);
            }
        }

        internal static string Graph_SlaveAcc {
            get {
                return ResourceManager.GetString("Graph_SlaveAcc", resourceCulture);
            }
        }

        internal static string Graph_SlaveJerk {
            get {
                return ResourceManager.GetString("Graph_SlaveJerk", resourceCulture);
            }
        }

        internal static string Graph_SlavePos {
            get {
                return ResourceManager.GetString("Graph_SlavePos", resourceCulture);
            }
        }

        internal static string Graph_SlaveVel {
            get {
                return ResourceManager.GetString("Graph_SlaveVel", resourceCulture);
            }
        }

        internal static string ImportNotSuccessful {
            get {
                return ResourceManager.GetString("ImportNotSuccessful", resourceCulture);
            }
        }

        internal static string J_Description {
            get {
                return ResourceManager.GetString("J_Description", resourceCulture);
            }
        }

        internal static string Lambda_Description {
            get {
                return ResourceManager.GetString("Lambda_Description", resourceCulture);
            }
        }

        internal static string NegativePass_Description {
            get {
                return ResourceManager.GetString("NegativePass_Description", resourceCulture);
            }
        }

        internal static string PositivePass_Description {
            get {
                return ResourceManager.GetString("PositivePass_Description", resourceCulture);
            }
        }

        internal static string ReadCamDescription {
            get {
                return ResourceManager.GetString("ReadCamDescription", resourceCulture);
            }
        }

        internal static string ReadCamFile {
            get {
                return ResourceManager.GetString("ReadCamFile", resourceCulture);
            }
        }

        internal static string ReadCamTitle {
            get {
                return ResourceManager.GetString("ReadCamTitle", resourceCulture);
            }
        }

        internal static string SegmentType {
            get {
                return ResourceManager.GetString("SegmentType", resourceCulture);
            }
        }

        internal static string SegmentType_Description {
            get {
                return ResourceManager.GetString("SegmentType_Description", resourceCulture);
            }
        }

        internal static string TabnameCamGraphTab {
            get {
                return ResourceManager.GetString("TabnameCamGraphTab", resourceCulture);
            }
        }

        internal static string TabnameCamGraphTableTab {
            get {
                return ResourceManager.GetString("TabnameCamGraphTableTab", resourceCulture);
            }
        }

        internal static string TabnameCamTappetTab {
            get {
                return ResourceManager.GetString("TabnameCamTappetTab", resourceCulture);
            }
        }

        internal static string TabnameCamTappetTableTab {
            get {
                return ResourceManager.GetString("TabnameCamTappetTableTab", resourceCulture);
            }
        }

        internal static string TappetAction_Inv {
            get {
                return ResourceManager.GetString("TappetAction_Inv", resourceCulture);
            }
        }

        internal static string TappetAction_None {
            get {
                return ResourceManager.GetString("TappetAction_None", resourceCulture);
            }
        }

        internal static string TappetAction_Off {
            get {
                return ResourceManager.GetString("TappetAction_Off", resourceCulture);
            }
        }

        internal static string TappetAction_On {
            get {
                return ResourceManager.GetString("TappetAction_On", resourceCulture);
            }
        }

        internal static string Tappet_NegativePass {
            get {
                return ResourceManager.GetString("Tappet_NegativePass", resourceCulture);
            }
        }

        internal static string Tappet_PositivePass {
            get {
                return ResourceManager.GetString("Tappet_PositivePass", resourceCulture);
            }
        }

        internal static string UpdateCompileType {
            get {
                return ResourceManager.GetString("UpdateCompileType", resourceCulture);
            }
        }

        internal static string V_Description {
            get {
                return ResourceManager.GetString("V_Description", resourceCulture);
            }
        }

        internal static string WriteASCIICam {
            get {
                return ResourceManager.GetString("WriteASCIICam", resourceCulture);
            }
        }

        internal static string WriteASCIICamDescription {
            get {
                return ResourceManager.GetString("WriteASCIICamDescription", resourceCulture);
            }
        }

        internal static string WriteCamDescription {
            get {
                return ResourceManager.GetString("WriteCamDescription", resourceCulture);
            }
        }

        internal static string WriteCamFile {
            get {
                return ResourceManager.GetString("WriteCamFile", resourceCulture);
            }
        }

        internal static string WriteCamFileTitle {
            get {
                return ResourceManager.GetString("WriteCamFileTitle", resourceCulture);
            }
        }

        internal static string X_Description {
            get {
                return ResourceManager.GetString("X_Description", resourceCulture);
            }
        }

        internal static string Y_Description {
            get {
                return ResourceManager.GetString("Y_Description", resourceCulture);
            }
        }

        internal static string ToolBox_Pointer {
            get {
                return ResourceManager.GetString("ToolBox_Pointer", resourceCulture);
            }
        }

        internal static string ToolBox_Pointer_Description {
            get {
                return ResourceManager.GetString("ToolBox_Pointer_Description", resourceCulture);
            }
        }

        internal static string ToolBox_Point {
            get {
                return ResourceManager.GetString("ToolBox_Point", resourceCulture);
            }
        }

        internal static string ToolBox_Point_Description {
            get {
                return ResourceManager.GetString("ToolBox_Point_Description", resourceCulture);
            }
        }

        internal static string ToolBox_Tappet {
            get {
                return ResourceManager.GetString("ToolBox_Tappet", resourceCulture);
            }
        }

        internal static string ToolBox_Tappet_Description {
            get {
                return ResourceManager.GetString("ToolBox_Tappet_Description", resourceCulture);
            }
        }

        internal static string Column_Segment {
            get {
                return ResourceManager.GetString("Column_Segment", resourceCulture);
            }
        }
    }
}
