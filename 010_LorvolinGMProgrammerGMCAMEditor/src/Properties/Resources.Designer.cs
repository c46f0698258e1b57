namespace Lorvolin.GMProgrammer.GMCAMEditor.Properties {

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
                    resourceMan = new global::System.Resources.ResourceManager("Lorvolin.GMProgrammer.GMCAMEditor.Properties.Resources", typeof(Resources).Assembly);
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

        internal static System.Drawing.Icon CAMObjectLarge {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("CAMObjectLarge", resourceCulture)));
            }
        }

        internal static System.Drawing.Icon CAMObjectSmall {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("CAMObjectSmall", resourceCulture)));
            }
        }

        internal static System.Drawing.Icon PointerSmall {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("PointerSmall", resourceCulture)));
            }
        }

        internal static System.Drawing.Icon Insert {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("Insert", resourceCulture)));
            }
        }

        internal static System.Drawing.Icon Delete1 {
            get {
                return ((System.Drawing.Icon)(ResourceManager.GetObject("Delete1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap InsertUp {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InsertUp", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap InsertDown {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InsertDown", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 設定 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("設定", resourceCulture)));
            }
        }

        internal static string CamCategoryText {
            get {
                return ResourceManager.GetString("CamCategoryText", resourceCulture);
            }
        }

        internal static string CamCategoryDescription {
            get {
                return ResourceManager.GetString("CamCategoryDescription", resourceCulture);
            }
        }

        internal static string CamEditorFactory_Name {
            get {
                return ResourceManager.GetString("CamEditorFactory_Name", resourceCulture);
            }
        }

        internal static string CamEditorFactory_Description {
            get {
                return ResourceManager.GetString("CamEditorFactory_Description", resourceCulture);
            }
        }

        internal static string CamPointerToolBoxItem_Name {
            get {
                return ResourceManager.GetString("CamPointerToolBoxItem_Name", resourceCulture);
            }
        }

        internal static string CamPointerToolBoxItem_Description {
            get {
                return ResourceManager.GetString("CamPointerToolBoxItem_Description", resourceCulture);
            }
        }

        internal static string CamPointToolBoxItem_Name {
            get {
                return ResourceManager.GetString("CamPointToolBoxItem_Name", resourceCulture);
            }
        }

        internal static string CamPointToolBoxItem_Description {
            get {
                return ResourceManager.GetString("CamPointToolBoxItem_Description", resourceCulture);
            }
        }

        internal static string CAMTableInsertUpbtnName {
            get {
                return ResourceManager.GetString("CAMTableInsertUpbtnName", resourceCulture);
            }
        }

        internal static string CAMTableInsertDownbtnName {
            get {
                return ResourceManager.GetString("CAMTableInsertDownbtnName", resourceCulture);
            }
        }

        internal static string CAMTableDeletebtnName {
            get {
                return ResourceManager.GetString("CAMTableDeletebtnName", resourceCulture);
            }
        }

        internal static string CamObject_GroupFormErr {
            get {
                return ResourceManager.GetString("CamObject_GroupFormErr", resourceCulture);
            }
        }

        internal static string CouldNotWriteASCIIFile {
            get {
                return ResourceManager.GetString("CouldNotWriteASCIIFile", resourceCulture);
            }
        }

        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        internal static string GrapSetting_ErrInvalidInput {
            get {
                return ResourceManager.GetString("GrapSetting_ErrInvalidInput", resourceCulture);
            }
        }

        internal static string GrapSetting_ErrMinGTMax {
            get {
                return ResourceManager.GetString("GrapSetting_ErrMinGTMax", resourceCulture);
            }
        }

        internal static string GrapSetting_OutOfRange {
            get {
                return ResourceManager.GetString("GrapSetting_OutOfRange", resourceCulture);
            }
        }

        internal static string Graph_MasterPos {
            get {
                return ResourceManager.GetString("Graph_MasterPos", resourceCulture);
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

        internal static string ImportNotSuccessful {
            get {
                return ResourceManager.GetString("ImportNotSuccessful", resourceCulture);
            }
        }

        internal static string Point_Description {
            get {
                return ResourceManager.GetString("Point_Description", resourceCulture);
            }
        }

        internal static string ReadASCIICam {
            get {
                return ResourceManager.GetString("ReadASCIICam", resourceCulture);
            }
        }

        internal static string ReadASCIICamDescription {
            get {
                return ResourceManager.GetString("ReadASCIICamDescription", resourceCulture);
            }
        }

        internal static string ReadASCIICamTitle {
            get {
                return ResourceManager.GetString("ReadASCIICamTitle", resourceCulture);
            }
        }

        internal static string ReadCamFile {
            get {
                return ResourceManager.GetString("ReadCamFile", resourceCulture);
            }
        }

        internal static string ReadCamDescription {
            get {
                return ResourceManager.GetString("ReadCamDescription", resourceCulture);
            }
        }

        internal static string ReadCamTitle {
            get {
                return ResourceManager.GetString("ReadCamTitle", resourceCulture);
            }
        }

        internal static string WriteCamFile {
            get {
                return ResourceManager.GetString("WriteCamFile", resourceCulture);
            }
        }

        internal static string WriteCamDescription {
            get {
                return ResourceManager.GetString("WriteCamDescription", resourceCulture);
            }
        }

        internal static string WriteCamFileTitle {
            get {
                return ResourceManager.GetString("WriteCamFileTitle", resourceCulture);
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

        internal static string ReadFileFailedByDataFormatError {
            get {
                return ResourceManager.GetString("ReadFileFailedByDataFormatError", resourceCulture);
            }
        }

        internal static string ReadFileFailedByVersionLackData {
            get {
                return ResourceManager.GetString("ReadFileFailedByVersionLackData", resourceCulture);
            }
        }

        internal static string ReadFileFailedByLackTagGroups {
            get {
                return ResourceManager.GetString("ReadFileFailedByLackTagGroups", resourceCulture);
            }
        }

        internal static string ReadFileFailedBySegmentInfoLackData {
            get {
                return ResourceManager.GetString("ReadFileFailedBySegmentInfoLackData", resourceCulture);
            }
        }

        internal static string ReadFileFailedByProfileLackData {
            get {
                return ResourceManager.GetString("ReadFileFailedByProfileLackData", resourceCulture);
            }
        }

        internal static string ReadFileFailedByCamPropetryLackData {
            get {
                return ResourceManager.GetString("ReadFileFailedByCamPropetryLackData", resourceCulture);
            }
        }

        internal static string ReadFileFailedByGraphSettingLackData {
            get {
                return ResourceManager.GetString("ReadFileFailedByGraphSettingLackData", resourceCulture);
            }
        }

        internal static string ReadFileFailedByTagGroupsFormatError {
            get {
                return ResourceManager.GetString("ReadFileFailedByTagGroupsFormatError", resourceCulture);
            }
        }

        internal static string ReadFileFailedByMajorVersion {
            get {
                return ResourceManager.GetString("ReadFileFailedByMajorVersion", resourceCulture);
            }
        }

        internal static string ReadFileFailedByMinorVersion {
            get {
                return ResourceManager.GetString("ReadFileFailedByMinorVersion", resourceCulture);
            }
        }

        internal static string ReadFileWarningByMinorVersion {
            get {
                return ResourceManager.GetString("ReadFileWarningByMinorVersion", resourceCulture);
            }
        }

        internal static string ReadFileErrorByProfileData {
            get {
                return ResourceManager.GetString("ReadFileErrorByProfileData", resourceCulture);
            }
        }

        internal static string ReadFileErrorBySegmentFT {
            get {
                return ResourceManager.GetString("ReadFileErrorBySegmentFT", resourceCulture);
            }
        }

        internal static string ReadFileErrorBySegmentOrder {
            get {
                return ResourceManager.GetString("ReadFileErrorBySegmentOrder", resourceCulture);
            }
        }

        internal static string ReadFileErrorBySegmentRotary {
            get {
                return ResourceManager.GetString("ReadFileErrorBySegmentRotary", resourceCulture);
            }
        }

        internal static string ReadFileErrorBySegmentSpline {
            get {
                return ResourceManager.GetString("ReadFileErrorBySegmentSpline", resourceCulture);
            }
        }

        internal static string ReadFileErrorBySegmentType {
            get {
                return ResourceManager.GetString("ReadFileErrorBySegmentType", resourceCulture);
            }
        }

        internal static string ReadFileWarnByComplieF {
            get {
                return ResourceManager.GetString("ReadFileWarnByComplieF", resourceCulture);
            }
        }

        internal static string ReadFileWarnByElements {
            get {
                return ResourceManager.GetString("ReadFileWarnByElements", resourceCulture);
            }
        }

        internal static string ReadFileWarnByPropertyEnum {
            get {
                return ResourceManager.GetString("ReadFileWarnByPropertyEnum", resourceCulture);
            }
        }

        internal static string RotaryOutOfRangeInt {
            get {
                return ResourceManager.GetString("RotaryOutOfRangeInt", resourceCulture);
            }
        }

        internal static string RotaryknifeA_R_Error {
            get {
                return ResourceManager.GetString("RotaryknifeA_R_Error", resourceCulture);
            }
        }

        internal static string RotaryknifeA_N_Project {
            get {
                return ResourceManager.GetString("RotaryknifeA_N_Project", resourceCulture);
            }
        }

        internal static string RotaryknifeA_R_Project {
            get {
                return ResourceManager.GetString("RotaryknifeA_R_Project", resourceCulture);
            }
        }

        internal static string RotaryknifeA_L_Project {
            get {
                return ResourceManager.GetString("RotaryknifeA_L_Project", resourceCulture);
            }
        }

        internal static string RotaryknifeA_W_Project {
            get {
                return ResourceManager.GetString("RotaryknifeA_W_Project", resourceCulture);
            }
        }

        internal static string RotaryknifeA_N_Content {
            get {
                return ResourceManager.GetString("RotaryknifeA_N_Content", resourceCulture);
            }
        }

        internal static string RotaryknifeA_R_Content {
            get {
                return ResourceManager.GetString("RotaryknifeA_R_Content", resourceCulture);
            }
        }

        internal static string RotaryknifeA_L_Content {
            get {
                return ResourceManager.GetString("RotaryknifeA_L_Content", resourceCulture);
            }
        }

        internal static string RotaryknifeA_W_Content {
            get {
                return ResourceManager.GetString("RotaryknifeA_W_Content", resourceCulture);
            }
        }

        internal static string SegmentType {
            get {
                return ResourceManager.GetString("SegmentType", resourceCulture);
            }
        }

        internal static string Table_MinPos {
            get {
                return ResourceManager.GetString("Table_MinPos", resourceCulture);
            }
        }

        internal static string Table_MaxPos {
            get {
                return ResourceManager.GetString("Table_MaxPos", resourceCulture);
            }
        }

        internal static string Table_MaxAbsVel {
            get {
                return ResourceManager.GetString("Table_MaxAbsVel", resourceCulture);
            }
        }

        internal static string Table_MaxAbsAcc {
            get {
                return ResourceManager.GetString("Table_MaxAbsAcc", resourceCulture);
            }
        }

        internal static string TappetAction_None {
            get {
                return ResourceManager.GetString("TappetAction_None", resourceCulture);
            }
        }

        internal static string TappetAction_On {
            get {
                return ResourceManager.GetString("TappetAction_On", resourceCulture);
            }
        }

        internal static string TappetAction_Off {
            get {
                return ResourceManager.GetString("TappetAction_Off", resourceCulture);
            }
        }

        internal static string TappetAction_Inv {
            get {
                return ResourceManager.GetString("TappetAction_Inv", resourceCulture);
            }
        }

        internal static string Tappet_TrackID {
            get {
                return ResourceManager.GetString("Tappet_TrackID", resourceCulture);
            }
        }

        internal static string Tappet_PositivePass {
            get {
                return ResourceManager.GetString("Tappet_PositivePass", resourceCulture);
            }
        }

        internal static string Tappet_NegativePass {
            get {
                return ResourceManager.GetString("Tappet_NegativePass", resourceCulture);
            }
        }

        internal static string TrapezoidSetting {
            get {
                return ResourceManager.GetString("TrapezoidSetting", resourceCulture);
            }
        }

        internal static string TabGraph {
            get {
                return ResourceManager.GetString("TabGraph", resourceCulture);
            }
        }

        internal static string TabTappets {
            get {
                return ResourceManager.GetString("TabTappets", resourceCulture);
            }
        }

        internal static string TabProfiles {
            get {
                return ResourceManager.GetString("TabProfiles", resourceCulture);
            }
        }

        internal static string ExportNotSuccessful {
            get {
                return ResourceManager.GetString("ExportNotSuccessful", resourceCulture);
            }
        }
    }
}
