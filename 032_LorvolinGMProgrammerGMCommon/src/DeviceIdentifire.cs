namespace Lorvolin.GMProgrammer.GMCommon 
{ /// <summary>
  /// 種別を表す整数値
  /// GMProgrammerシステム内でのみ使用する. GUIDの代わり.
  /// 0~99999まで:GMProgrammerで使用
  /// 100000~:ユーザ任意
  /// </summary>
    public enum DeviceIdentifire
    {
        /// <summary>
        /// Modbus TCP マスター
        /// </summary>
        MODBUS_TCP_MASTER,
        /// <summary>
        /// Modbus TCP スレーブ
        /// </summary>
        MODBUS_TCP_SLAVE,
        /// <summary>
        /// Modbus COM マスター
        /// </summary>
        MODBUS_MASTER_COM,
        /// <summary>
        /// Modbus COM スレーブ
        /// </summary>
        MODBUS_SLAVE_COM,
        /// <summary>
        /// Modbus
        /// </summary>
        MODBUS_COM,
        /// <summary>
        /// Modbus TCP スレーブデバイス
        /// </summary>
        MODBUS_SERIAL_DEVICE,
        /// <summary>
        /// RTEX イーサネットスキャナ
        /// </summary>
        RTEX_ETHERNET_SCANNER,
        /// <summary>
        /// ECAT イーサネットスキャナ
        /// </summary>
        ECAT_ETHERNET_SCANNER,
        /// <summary>
        /// RTEX イーサネットアダプター
        /// </summary>
        RTEX_ETHERNET_ADAPTER,
        /// <summary>
        /// ECAT イーサネットアダプター
        /// </summary>
        ECAT_ETHERNET_ADAPTER,
        /// <summary>
        /// RTEX ETHERNET
        /// </summary>
        ETHERNET,
        /// <summary>
        /// Modbus TCP スレーブ
        /// </summary>
        MODBUS_TCP_SLAVE_DEVICE,
        /// <summary>
        /// シミュレーション
        /// </summary>
        DRIVE_VIRTUAL,
        /// <summary>
        /// フリーエンコーダー
        /// </summary>
        FREE_ENCODER,
        /// <summary>
        /// ドライブリソース
        /// </summary>
        DRIVE_LOGICAL,
        /// <summary>
        /// PLC
        /// </summary>
        PLC,
        /// <summary>
        /// PLC AGM1CSRX16T1
        /// </summary>
        PLC_AGM1CSRX16T1,
        /// <summary>
        ///  Realtime Express Master ドライブ共通
        /// </summary>
        RTEX_MASTER,
        /// <summary>
        /// Realtime Express ドライブ共通
        /// </summary>
        RTEX_DEVICE,
        /// <summary>
        /// Realtime Express A5N
        /// </summary>
        RTEX_DEVICE_A5N,
        /// <summary>
        /// Realtime Express A6N
        /// </summary>
        RTEX_DEVICE_A6N,
        /// <summary>
        /// Realtime Express ドライブ親
        /// </summary>
        DRIVE_RTEX,
        /// <summary>
        /// Realtime Express ドライブA5N
        /// </summary>
        DRIVE_RTEX_A5N,
        /// <summary>
        /// Realtime Express ドライブA6N
        /// </summary>
        DRIVE_RTEX_A6N,
        /// <summary>
        /// 拡張ユニット設定
        /// </summary>
        UNIT_CONFIGURATION,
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
        /// AGM1-X64D2
        /// </summary>
        AGM1X64D21,
        /// <summary>
        /// AGM1-Y64T1
        /// </summary>
        AGM1Y64T1,
        /// <summary>
        /// AGM1-Y64P1
        /// </summary>
        AGM1Y64P1,
        /// <summary>
        /// AGM1-XY64D2T1
        /// </summary>
        AGM1XY64D2T1,
        /// <summary>
        /// AGM1-XY64D2P1
        /// </summary>
        AGM1XY64D2P1,
        /// <summary>
        /// シミュレーション(実機転送用、MODE:13-forがセットできないために特別に分けた)
        /// </summary>
        SIMULATION_DEVICE,
        /// <summary>
        /// EtherCAT_Master
        /// </summary>
        EtherCAT_Master,
        /// <summary>
        /// EtherCATP_Master
        /// </summary>
        EtherCATP_Master,
        /// <summary>
        /// EtherCAT_ServoMotor_Slave
        /// </summary>
        EtherCAT_ServoMotor_Slave,
        /// <summary>
        /// EtherCAT_ServoMotor_Drive
        /// </summary>
        EtherCAT_ServoMotor_Drive,
        /// <summary>
        /// EtherCAT_ExceptServoMotor
        /// </summary>
        EtherCAT_ExceptServoMotor,
        GM_NETIF,
        SM3FIO,
        SM3FIO_V2,
        THIRDPARTYECAT,
        Robot,
        RobotSXL,
        SVCCardSync,
        SafetyLogic,
        MotionFunction,
        ModularBridgeModule,
        ModularTCPIPBridgeModule,
        PLCIOEtherCATMaster,
        ECUMOEtherCATMaster,
        EtherCATIdentifier,
        MotorUnitIdentifier,
        UM01T_D_SYSX_ScractchXD,
        GM3_SERIES,
        GM4_SERIES
    }
}
