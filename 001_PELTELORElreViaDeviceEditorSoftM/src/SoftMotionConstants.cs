using System;
using System.Windows.Forms;
using System.Reflection;
using System.Text;

using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	public static class SMConstants
	{
		// device class 
		public static readonly int SM_DRIVE_GENERAL = 1024;
		public static readonly int SM_DRIVE_POSCONTROL = 1025;
		public static readonly int SM_DRIVE_CAN = 1026;
		public static readonly int SM_DRIVE_ETHERCAT = 1027;
		public static readonly int SM_DRIVE_SPECIFIC = 1029;
		public static readonly int SM_DRIVE_SERCOSIII = 1030;

		public static readonly int SM_ENCODER = 1152;
		public static readonly int SM_ENCODER_FIX = 1153;
		public static readonly int SM_ENCODER_CAN = 1154;
		public static readonly int SM_ENCODER_ETHERCAT = 1155;

        public static readonly int SML_DRIVE_CAN = 1184;
        public static readonly int SML_DRIVE_ETHERCAT = 1185;

        public static readonly int SM_DRIVE_LOGIC = 1248;
		
		public static readonly int SML_DRIVE_CiA402_GENERIC = 1278;		
		public static readonly int SM_DRIVE_CiA402_GENERIC = 1279;
		public static readonly int SM_DRIVE_SOE_GENERIC = 1279;

		// CAN Parameter
		public static readonly uint CAN_REMOTE_DEVICE = 18;
		public static readonly string CAN_PARAMETER_ENTRY_INDEX = "Index";
		public static readonly string CAN_PARAMETER_ENTRY_SUBINDEX = "SubIndex";
		/// <summary>
		/// Worked example: the second receive parameter is at 0x11600010 + 16 = 0x11600020. The
		/// first parameter of the next PDO is at 0x11600010 + 4096 = 0x11601010.
		/// </summary>
		public static readonly uint CAN_PDORECEIVE_MAPPING_START_ADDRESS = 0x11600010;
		public static readonly uint CAN_PDOTRANSMIT_MAPPING_START_ADDRESS = 0x11A00010;
		public static readonly uint CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PARAM = 16;
		public static readonly uint CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PDO = 4096;
		public static readonly uint CAN_PARAMETER_LOGICAL_PROFILES = 34;

		// ElreVia EtherCAT parameter
		public static readonly uint ETC_SLAVE_TYPE = 65;
		public static readonly uint ETC_SLAVE_MODULE_TYPE = 68;
		
		public static readonly uint ETC_RXPDO_ENTRIES = 0x70000000;
		public static readonly uint ETC_TXPDO_ENTRIES = 0x70050000;

		public static readonly uint ETC_RXPDO_INFOENTRIES = 0x70100000;
		public static readonly uint ETC_TXPDO_INFOENTRIES = 0x70150000;

		/// <summary>
		/// Equals 256.
		/// </summary>
		public static readonly uint ETX_RXPDO_INCREMENT = (1 << 8);
		
		/// <summary>
		/// The count id is 1 &lt;&lt; 24 = 0x1000000, and the first entry id is one above it.
		/// Inputs use the same layout at 2 &lt;&lt; 24.
		/// </summary>
		public static readonly uint ETC_MAPNUMBEROFOUTPUTS = (1 << 24); // 0x1000000;
		public static readonly uint ETC_OUT = (1 << 24) + 1; // 0x1000001;
		
		public static readonly uint ETC_MAPNUMBEROFINPUTS = (2 << 24); //0x2000000;
		public static readonly uint ETC_INP = (2 << 24) + 1;// 0x2000001;

		public static readonly string ETC_PARAMETER_PDO_NUMBEROFENTRIES = "NumberofEntries";
		public static readonly string ETC_PARAMETER_PDO_SM = "Sm";
		public static readonly string ETC_PARAMETER_ENTRY_INDEX = "Index";
		public static readonly string ETC_PARAMETER_ENTRY_SUBINDEX = "SubIndex";
		public static readonly string ETC_PARAMETER_ENTRY_SIZE = "Size";
		public static readonly uint ETC_PARAMETER_MAILBOXCAPABILITIES = 0x30000140; 
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_HAS_COE = "HasCoE";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_HAS_SOE = "HasSoE";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_HAS_AOE = "HasAoE";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_HAS_EOE = "HasEoE";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_HAS_FOE = "HasFoE";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_HAS_VOE = "HasVoE";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_NBR_CHANNELS = "NbrChannels";
		public static readonly string ETC_PARAMETER_MAILBOXCAPABILITIES_NBR_PROFILES = "Profiles";

		// ElreVia SercosIII Parameter
		public static readonly uint sIII_DEVICE_TYPE = 71;
		public static readonly uint sIII_MODULE_TYPE = 72;

		/// <summary>
		/// Same numbers as the EtherCAT output and input mapping ids.
		/// </summary>
		public static readonly uint sIII_MAPNUMBEROFOUTPUTS = (1 << 24);
		public static readonly uint sIII_OUT =  (1 << 24) + 1;
		public static readonly uint sIII_MAPNUMBEROFINPUTS= (2 << 24); 
		public static readonly uint sIII_INP = (2 << 24) + 1;

		public static readonly uint sIII_NUMBEROFFUNCTIONGROUP = 0x10050;
		public static readonly uint sIII_FIRSTFUNCTIONGROUP = 0x10051;

		public static readonly string sIII_IDN = "IDN";
		public static readonly string sIII_INCHANNELWIDTH = "INCHANNELWIDTH";
		public static readonly string sIII_OUTCHANNELWIDTH = "OUTCHANNELWIDTH";

		public static readonly string HIDDENONLINECONFIGAPPLICATION = "HiddenOnlineConfigModeApp";

		/// <summary>
		/// Read once from the attribute on the executing assembly when this class is first used.
		/// </summary>
		public static readonly Guid PLUGIN_GUID = PlugInGuidAttribute.FromAssembly(Assembly.GetExecutingAssembly()).Guid;

		// Geraeteparameter
		public static readonly uint SM_MAX_NUM_CIA402_DRIVES = 8;
	}

	/// <summary>
	/// Device parameter ids, plus helpers that reduce scaling ratios.
	/// </summary>
	public static class DeviceParameter
	{
		/// <summary>
		/// Euclid's algorithm on absolute values. Example: gcd(12, 18) steps through (6, 12) and
		/// (0, 6) and returns 6. gcd(0, v) is |v|, and gcd(0, 0) is 0. Math.Abs throws
		/// OverflowException for long.MinValue.
		/// </summary>
		private static long GreatestCommonDivisor(long u, long v)
		{
			u = Math.Abs(u);
			v = Math.Abs(v);
			while (u > 0)
			{
				long lTemp = u;
				u = v % u;
				v = lTemp;
			}
			return v;
		}

		/// <summary>
		/// Divides both parts by their greatest common divisor. Example: (6, -4) becomes (3, -2).
		/// </summary>
		public static void MakeProperFraction(long lInU, long lInV, out long lOutU, out long lOutV)
		{
			long lDivisor = GreatestCommonDivisor(lInU, lInV);
			// When both parts are negative, both results come out positive. Example: (-6, -4)
			// becomes (3, 2).
			if (lInU < 0 && lInV < 0)
				lDivisor = -lDivisor;

			// The divisor is zero only when both inputs are zero. The inputs are then returned
			// unchanged, which avoids division by zero.
			if (lDivisor != 0)
			{
				lOutU = lInU / lDivisor;
				lOutV = lInV / lDivisor;
				return;
			}
			lOutU = lInU;
			lOutV = lInV;
		}

		/// <summary>
		/// Computes the reduced TechUnits ratio and widens it so the denominator is a multiple of
		/// the period's decimal denominator. bModuloDoneByDrive is not read.
		/// </summary>
		public static void CreateRatioTechUnitsDrive(long lScalingIncs, long lMotorTurns1, long lMotorTurns2, long lGearOutputTurns1, long lGearOutputTurns2, long lUnitsInApplication, bool bInvertDirection, double dPeriod, bool bModuloDoneByDrive, out long dwRatioTechUnitsNum, out long iRatioTechUnitsDenom)
		{
			// Direction inversion is carried as the sign of the numerator.
			long lNumerator = lMotorTurns1 * lGearOutputTurns1 * lUnitsInApplication * (bInvertDirection ? -1 : 1);
			long lDenominator = lScalingIncs * lMotorTurns2 * lGearOutputTurns2;
			// The outputs are set here. An early return or any exception in the period step leaves
			// this reduced ratio as the result, for example Convert.ToInt64 on NaN or on a value
			// beyond the long range.
			MakeProperFraction(lNumerator, lDenominator, out dwRatioTechUnitsNum, out iRatioTechUnitsDenom);

			long lPeriodDenom = 1;
			// Absorbs representation error: 2.9999999999999996 floors to 3, and the fraction that
			// remains is not positive.
			double dEpsilon = 1e-14;
			try
			{
				// express the period as a decimal fraction lPeriodNum / lPeriodDenom
				long lPeriodNum = Convert.ToInt64(Math.Floor(dPeriod + dEpsilon));
				double dFraction = dPeriod - Math.Floor(dPeriod + dEpsilon);
				// Scales the tolerance to the size of the period. For 360.5 it becomes 1e-11. A
				// period of zero or below gives 0 or NaN here, the loop does not run, and the
				// ratio is left as reduced.
				dEpsilon *= Math.Pow(10.0, Math.Floor(Math.Log10(dPeriod)) + 1.0);
				// Takes one decimal digit per pass, and the tolerance grows tenfold with each
				// digit. Example: 360.5 gives 3605/10 after one pass.
				while (dFraction > dEpsilon && dFraction < 1.0 - dEpsilon && lPeriodDenom < 1e10)
				{
					dFraction *= 10.0;
					lPeriodNum = lPeriodNum * 10 + Convert.ToInt64(Math.Floor(dFraction + dEpsilon));
					dFraction -= Math.Floor(dFraction + dEpsilon);
					lPeriodDenom *= 10;
					dEpsilon *= 10.0;
				}
				// Stops after ten digits. The ratio then stays as reduced, with no period
				// adjustment.
				if (lPeriodDenom >= 1e10)
					return;

				long lPeriodNumReduced, lPeriodDenomReduced;
				MakeProperFraction(lPeriodNum, lPeriodDenom, out lPeriodNumReduced, out lPeriodDenomReduced);

				long lDenomReduced, lFactor;
				// lFactor is the period denominator divided by its common divisor with the ratio
				// denominator.
				MakeProperFraction(iRatioTechUnitsDenom, lPeriodDenomReduced, out lDenomReduced, out lFactor);

				// Example: 5/3 with period 721/2 gives factor 2 and becomes 10/6. With a
				// denominator of 4 the factor is 1.
				dwRatioTechUnitsNum = dwRatioTechUnitsNum * lFactor;
				iRatioTechUnitsDenom = iRatioTechUnitsDenom * lFactor;
			}
			catch
			{
			}
		}

		// General Device Parameters for all kind of drives
		public static readonly uint DRIVEID = 1021;			// Uint32    - Drive identifier
		public static readonly uint VIRTUAL = 1040;       // BOOL      - Virtual axis /no external drive
		public static readonly uint RATIOTECHUNITSDENOM = 1051;       // int32      - Ratio TechUnits scal
		public static readonly uint RATIOTECHUNITSNUM = 1052;       // int32      - Ratio TechUnits scal
		public static readonly uint MOVEMENTTYPE = 1060;       // uint8      - Move. type: defines how the velocity ramp is handled at the beginning of a new movement, see also ::SMC_ERG_MOVE_VELO
		public static readonly uint POSITIONPERIOD = 1061;       // uint32     - Period for calculation of target velocity
		public static readonly uint RAMPTYPE = 1062;       // uint8      - Type of acceleration ramp: SM_RAMP_MATHRAMP, SM_RAMP_TRAPEZOIDAL, SM_RAMP_SINE
		public static readonly uint RAMPJERK = 1144;       // uint32     - Jerk for acceleration ramps Typ: SM_RAMP_SINE
		public static readonly uint SWLIMITPOSITIVE = 1200;    // int32      - Software position limits
		public static readonly uint SWLIMITNEGATIVE = 1201;    // int32      - Software position limits
		public static readonly uint SWLIMITENABLE = 1205;    // uint32     - Software position limits
		public static readonly uint SWMAXVELOCITY = 1113;    // uint32     - Maximum velocity for motion control
		public static readonly uint SWMAXACCELERATION = 1123;    // uint32     - Maximum acceleration for motion control
		public static readonly uint SWMAXDECELERATION = 1133;    // uint32     - Maximum deceleration for motion control
		public static readonly uint SWMAXJERK = 1143;    // uint32     - Maximum jerk for motion control
		public static readonly uint SWLIMITDECELERATION = 1203;    // uint32     - Deceleration for software limit switches
		public static readonly uint MODULODONEBYDRIVE = 1242;   // uint32		- True if the drive calculates the modulo actual position mod p_u32ModuloLength
		public static readonly uint MAXDISTANCE = 1250;   // uint32		- Maximum distance a movement command is issued	
		public static readonly uint ECHECKPOSITIONLAG = 1207;   // uint32		- Real-time following error check	
		public static readonly uint MAXPOSITIONLAG = 1208;   // uint32		- Maximum following error	

		// Parameter for virtual axis
		public static readonly uint MASTERVALUEREFERENCE = 2010;  // uint32 or pointer: (Reference of the) value of the master axis		
		public static readonly uint FILTERDEPTHPOS_LEGACY = 2020;	// uint32:	The filter depth for the position of the virtual axis in IEC-cycles 
		public static readonly uint FILTERDEPTHVEL_LEGACY = 2021;   // uint32:	The filter depth for the velocity of the virtual axis in IEC-cycles
		public static readonly uint TIMESHIFT = 2022;   // uint32:	Master time shift in IEC-cycles
		public static readonly uint FILTERDEPTHPOS = 2023;	// uint32:	The smoothing amount for the position update setpoint smoothing
		public static readonly uint FILTERDEPTHVEL = 2024;	// uint32:	The smoothing amount for the velocity update real value filter 


		// Logical communikation commands
		public static readonly uint COMM_INCH_DISTANCE = 3000;  // INT32 Distance to traverse
		public static readonly uint COMM_INCH_VELOCITY = 3001;  // UIN32 Velocity
		public static readonly uint COMM_INCH_ACCELERATION = 3002; // UIN32 Acceleration
		public static readonly uint COMM_INCH_DECELERATION = 3003; // UIN32 Deceleration
		public static readonly uint COMM_INCH_JERK = 3004; // UIN32 Jerk
		public static readonly uint COMM_MCRP_PARAM = 3005;  // UIN32 Indirect parameter addess to read
		public static readonly uint COMM_MCWP_VALUE = 3006;  // UIN32 Value to set

		// Scaling parameters
		public static readonly uint SCALINGINCS = 5000;	// Motor Encoder Resolution (per Motor Encoder Resolution(Turns, not per revolution!)
		public static readonly uint SCALINGMOTORTURNS1 = 5001;	// Motor Turns
		public static readonly uint SCALINGMOTORTURNS2 = 5002;	// Motor Turns
		public static readonly uint SCALINGGEAROUTPUT1 = 5003;	// Transmission Output Revolutions
		public static readonly uint SCALINGGEAROUTPUT2 = 5004;	// Transmission Output Revolutions
		public static readonly uint SCALINGUNITS = 5005;	// Technological Units
		public static readonly uint INVERTDIRECTION = 5006;	// Invert the whole axis	
		public static readonly uint ISLINEARMOTOR = 5007;  // Rotary or linear motor
        public static readonly string ISLINEARMOTOR_NAME = "IsLinearMotor";
        public static readonly string ISLINEARMOTOR_TYPE = "std:BOOL";
		public static readonly uint SCALINGENCODERTURNS1 = 5001;	// Encoder Revolutions
		public static readonly uint SCALINGENCODERTURNS2 = 5002;	// Encoder Revolutions
		public static readonly uint SCALINGSETTINGSINDRIVE = 5010;	// Scaling type has been set in the drive via DriveCOM command

		// Device parameters for all encoder
		public static readonly uint LOGICALDEVICE = 6000;    // Pointer: Encoder at the time of drive set to virtual encoder

		// Mapping Parameters
		public static readonly uint NUMBEROFOUTPUTSTANDARDMAPPINGS = 8000;  // Mapping Output; 
		public static readonly uint NUMBEROFINPUTSTANDARDMAPPINGS = 8500;  // Mapping Input;
		public static readonly uint AUTOMATICMAPPING = 8999;  // Reset / Automatic mapping; 

		// Drive parameters for the general CiA402/CanOpen interface
		public static readonly uint ENCODERBITWIDTH = 10000;  // Drive Encoder Bit width
		public static readonly uint MAXIMUMOUTPUTVELOCITYINT = 10100;
		public static readonly uint MAXIMUMOUTPUTVELOCITYTU = 10101;
		public static readonly uint MINIMUMOUTPUTVELOCITYINT = 10102;
		public static readonly uint MINIMUMOUTPUTVELOCITYTU = 10103;
		public static readonly uint ZEROVELOCITYINT = 10104;
		public static readonly uint DIRECTIONINVERTED = 10105;

		// Parameters for Velocity and cascaded PI controllers
		public static readonly uint KP = 10200; // Velocity controller KP
		public static readonly uint MAXFOLLOWINGERROR = 10202;  // Maximum following error
		public static readonly uint ENABLEFOLLOWINGERRORCHECK = 10203;  // Enable follow error check
		public static readonly uint PARTVELOCITYPILOTCONTROL = 10204;  // PartVelocityPilotControlInPercent
		public static readonly uint DEADTIME = 10205; // Dead time: Processing delay in drive in 1/f_IEC

	}
}
