using _3S.ElreVia.Core.Objects;



namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// GM.specified.config から読み取る特殊オブジェクト
    /// </summary>
    public enum SpecifiedObject
    {
        /// <summary>
        /// プロジェクト
        /// </summary>
        Project,
        /// <summary>
        /// デバイスツリー
        /// </summary>
        Device,
        /// <summary>
        /// プログラミング
        /// </summary>
        PlcLogic,
        /// <summary>
        /// アプリケーション
        /// </summary>
        Application,
        /// <summary>
        /// ライブラリ
        /// </summary>
        LibraryManager,
        /// <summary>
        /// タスク設定
        /// </summary>
        TaskConfig,

        //以下、PlcLogic内 //
        /// <summary>
        /// モーションフォルダ
        /// </summary>
        MotionFolder,
        /// <summary>
        /// モーションタスク
        /// </summary>
        MotionTask,
        /// <summary>
        /// ユーザーフォルダ
        /// </summary>
        UserFolder,
        /// <summary>
        /// システムフォルダ
        /// </summary>
        SystemFolder,
        /// <summary>
        /// Rtex設定
        /// </summary>
        RtexMaster,
        /// <summary>
        /// Ecat設定
        /// </summary>
        EcatMaster,
        /// <summary>
        /// SoftMotion General Axis Pool
        /// </summary>
        SoftMotion,
        /// <summary>
        /// Unit Configuration(Plug-in Unit 2 / Plug-in Unit 3)
        /// </summary>
        UnitConfig,
        /// <summary>
        /// CPU_IO
        /// </summary>
        CPU_IO,
        /// <summary>
        /// CPU_PWM
        /// </summary>
        CPU_PWM,
        /// <summary>
        /// CPU_HSC
        /// </summary>
        CPU_HSC,
        /// <summary>
        /// LANPort1
        /// </summary>
        LANPort1,
        /// <summary>
        /// LANPort2
        /// </summary>
        LANPort2,
        /// <summary>
        /// シミュレーションデバイス(SIMULATION_DEVICE)
        /// </summary>
        SimulationDevice,
        /// <summary>
        /// Modbus TCPマスター
        /// </summary>
        Modbus_TCP_Master,
        /// <summary>
        /// EtherNet/IP Scanner
        /// </summary>
        EtherNet_IP_Scanner,
        /// <summary>
        /// EtherNet/IP Adapter
        /// </summary>
        EtherNet_IP_Adapter,
        /// <summary>
        /// DeviceTrace
        /// </summary>
        DeviceTrace,
        APPLICATION_TOP,
        CAMSET,
        CPUUnit,
        DYNAMIC_NODELIST,
        EtherCATSlave,
        LANHandle,
        LanguageModel,
        MOTION_DRIVE_PARAMETER_EMULATOR,
        PLC_SYSTEM,
        Robot,
        RobotController,
        RobotControllerUnit,
        SAFETY_PROJECT_CONFIGURATION,
        SYSTEM_SETTING,
        SoftMotionMachineSettingObject,
        UNIT,
        UnitConfigurationParam,
        softmotion51051,
        APPLICATION = Application,
        AxisConfiguration = Application,
        PLC_LOGIC = PlcLogic,
        LOGIC = PlcLogic,
        ECATMASTER = EcatMaster,
        EtherCATMasterIdentifier = EcatMaster,
        UNIT_CONFIGURATION = UnitConfig,
        // The servo network master, whose drives Device Management adds.
        Servo = RtexMaster,
        Device_Object = Device,
        DeviceObject = Device,
        CONFIGURATION = Device,
        Sorce_GMDevice = Device,
        SpecifiedDevice = Device,
        LocalDevice = Device,
        DEVICEHANDLE = Device,
        Controller = Device,
        GM_PROJECT = Project,
        ILanPort1 = LANPort1,
        ILanPort2 = LANPort2,
        ETHPORT_1_PARA_ID = LANPort1,
        ETHPORT_2_PARA_ID = LANPort2,
        IIOBoard10 = SimulationDevice,
        LIBNAME = LibraryManager,
        Library = LibraryManager,
        TaskObject = TaskConfig,
        // The task configuration, whose folders hold the motion task alone (the start task),
        // the user's tasks (with the planning task) and the tasks the system adds (event tasks).
        GUID_CONFIGURATION = TaskConfig,
        START_TASK_NODE = MotionFolder,
        POWERTRAIN_TASK_NODE = UserFolder,
        EVENT_TASK_NODE = SystemFolder,
    };
}
