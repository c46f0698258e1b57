/*
 * Holds one snapshot of axis and drive values as plain get/set properties with no logic or
 * validation. It carries error identifiers and texts, a list of function-block errors, flags and
 * parameters grouped under SMCI, MCJ, MCH and general info, a communication state word, and set
 * and actual values for position, velocity, acceleration and torque. Every field starts at zero,
 * false or an empty string, except fbeErrorList, which starts as an empty list.
 */
using System;
using System.Collections;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning.Watch.Vo
{
    public class DeviceValue
    {
        /// <summary>
        /// Defaults to an empty string rather than "0"; DataGridErrorView.RefreshDriverError shows
        /// the no-error icon only for the exact string "0".
        /// </summary>
        private string driveErrId = string.Empty;
        private string driveErrStr = string.Empty;
        /// <summary>
        /// Starts as an empty list so it can be read before any assignment; the setter accepts any
        /// ArrayList, including null.
        /// </summary>
        private ArrayList fbeErrorList = new ArrayList();

        private String bError = string.Empty;
        /// <summary>
        /// DataGridErrorView.RefreshDwError treats 0, the default, as no error.
        /// </summary>
        private uint dwErrorID = 0;

        ///////////////////////////////
        // SMCI Info
        ///////////////////////////////
        private bool smciBusy = false;
        /// <summary>
        /// The SMCI motion parameters are unsigned 64-bit integers, unlike the double set and
        /// actual values further down.
        /// </summary>
        private ulong smciDistance = 0;
        private ulong smciVelocity = 0;
        private ulong smciJerk = 0;
        private ulong smciDeceleration = 0;
        private ulong smciAcceleration = 0;
        private bool smciInchBackward = false;
        private bool smciInchForward = false;

        ///////////////////////////////
        // MCJ Info
        ///////////////////////////////
        private bool mcjBusy = false;
        private bool mcjJogForward = false;
        private bool mcjJogBackward = false;

        ///////////////////////////////
        // MCH Info
        ///////////////////////////////
        private bool mchBusy = false;
        private bool mchExecute = false;
        private bool mchCommandAborted = false;
        private bool mchDone = false;
        private bool mchError = false;

        ///////////////////////////////
        // General Info
        ///////////////////////////////
        private bool powerRegulatorOn = false;
        private bool powerStatus = false;
        private bool stopExecute = false;
        /// <summary>
        /// Stored as an unsigned 64-bit integer, like the SMCI parameters.
        /// </summary>
        private ulong stopDeceleration = 0;
        private bool stopBusy = false;

        /// <summary>
        /// Unsigned 16-bit value, range 0 to 65535.
        /// </summary>
        private ushort wCommunicationState = 0;

        /// <summary>
        /// Set and actual values are independent doubles; nothing here keeps a pair in step.
        /// </summary>
        private double fSetPosition = 0;
        private double fActPosition = 0;
        private double fSetVelocity = 0;
        private double fActVelocity = 0;
        private double fSetAcceleration = 0;
        private double fActAcceleration = 0;
        private double fSetTorque = 0;
        private double fActTorque = 0;

        private bool errorClearFlag = false;

        public DeviceValue()
        {
        }

        /// <summary>
        /// Getter and setter pass the string through unchanged; null is accepted.
        /// </summary>
        public string DriveErrId
        {
            get
            {
                return driveErrId;
            }
            set
            {
                driveErrId = value;
            }
        }

        public string DriveErrStr
        {
            get
            {
                return driveErrStr;
            }
            set
            {
                driveErrStr = value;
            }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding or removing entries through it
        /// changes this object's list; DataGridErrorView casts each entry to FbeFBError.
        /// </summary>
        public ArrayList FbeErrorList
        {
            get
            {
                return fbeErrorList;
            }
            set
            {
                fbeErrorList = value;
            }
        }

        public String BError
        {
            get
            {
                return bError;
            }
            set
            {
                bError = value;
            }
        }
        /// <summary>
        /// UInt32 is the same type as the uint backing field, so no conversion happens.
        /// </summary>
        public UInt32 DwErrorID
        {
            get
            {
                return dwErrorID;
            }
            set
            {
                dwErrorID = value;
            }
        }
        public Boolean SmciBusy
        {
            get
            {
                return smciBusy;
            }
            set
            {
                smciBusy = value;
            }
        }
        /// <summary>
        /// Accepts any 64-bit unsigned value; no range is enforced.
        /// </summary>
        public ulong SmciDistance
        {
            get
            {
                return smciDistance;
            }
            set
            {
                smciDistance = value;
            }
        }
        public ulong SmciVelocity
        {
            get
            {
                return smciVelocity;
            }
            set
            {
                smciVelocity = value;
            }
        }
        public ulong SmciJerk
        {
            get
            {
                return smciJerk;
            }
            set
            {
                smciJerk = value;
            }
        }
        public ulong SmciDeceleration
        {
            get
            {
                return smciDeceleration;
            }
            set
            {
                smciDeceleration = value;
            }
        }
        public ulong SmciAcceleration
        {
            get
            {
                return smciAcceleration;
            }
            set
            {
                smciAcceleration = value;
            }
        }
        public Boolean SmciInchBackward
        {
            get
            {
                return smciInchBackward;
            }
            set
            {
                smciInchBackward = value;
            }
        }
        public Boolean SmciInchForward
        {
            get
            {
                return smciInchForward;
            }
            set
            {
                smciInchForward = value;
            }
        }
        public Boolean McjBusy
        {
            get
            {
                return mcjBusy;
            }
            set
            {
                mcjBusy = value;
            }
        }
        public Boolean McjJogForward
        {
            get
            {
                return mcjJogForward;
            }
            set
            {
                mcjJogForward = value;
            }
        }
        public Boolean McjJogBackward
        {
            get
            {
                return mcjJogBackward;
            }
            set
            {
                mcjJogBackward = value;
            }
        }
        public Boolean MchBusy
        {
            get
            {
                return mchBusy;
            }
            set
            {
                mchBusy = value;
            }
        }
        public Boolean MchExecute
        {
            get
            {
                return mchExecute;
            }
            set
            {
                mchExecute = value;
            }
        }
        public Boolean MchCommandAborted
        {
            get
            {
                return mchCommandAborted;
            }
            set
            {
                mchCommandAborted = value;
            }
        }
        public Boolean MchDone
        {
            get
            {
                return mchDone;
            }
            set
            {
                mchDone = value;
            }
        }
        public Boolean MchError
        {
            get
            {
                return mchError;
            }
            set
            {
                mchError = value;
            }
        }
        public Boolean PowerRegulatorOn
        {
            get
            {
                return powerRegulatorOn;
            }
            set
            {
                powerRegulatorOn = value;
            }
        }
        public Boolean PowerStatus
        {
            get
            {
                return powerStatus;
            }
            set
            {
                powerStatus = value;
            }
        }
        /// <summary>
        /// The stop flags and StopDeceleration are stored separately; setting one does not change
        /// the others.
        /// </summary>
        public Boolean StopExecute
        {
            get
            {
                return stopExecute;
            }
            set
            {
                stopExecute = value;
            }
        }
        public ulong StopDeceleration
        {
            get
            {
                return stopDeceleration;
            }
            set
            {
                stopDeceleration = value;
            }
        }
        public Boolean StopBusy
        {
            get
            {
                return stopBusy;
            }
            set
            {
                stopBusy = value;
            }
        }
        /// <summary>
        /// UInt16 is the same type as the ushort backing field.
        /// </summary>
        public UInt16 WCommunicationState
        {
            get
            {
                return wCommunicationState;
            }
            set
            {
                wCommunicationState = value;
            }
        }
        /// <summary>
        /// Position, velocity, acceleration and torque each have a set/actual pair of identically
        /// shaped properties.
        /// </summary>
        public double FSetPosition
        {
            get
            {
                return fSetPosition;
            }
            set
            {
                fSetPosition = value;
            }
        }
        public double FActPosition
        {
            get
            {
                return fActPosition;
            }
            set
            {
                fActPosition = value;
            }
        }
        public double FSetVelocity
        {
            get
            {
                return fSetVelocity;
            }
            set
            {
                fSetVelocity = value;
            }
        }
        public double FActVelocity
        {
            get
            {
                return fActVelocity;
            }
            set
            {
                fActVelocity = value;
            }
        }
        public double FSetAcceleration
        {
            get
            {
                return fSetAcceleration;
            }
            set
            {
                fSetAcceleration = value;
            }
        }
        public double FActAcceleration
        {
            get
            {
                return fActAcceleration;
            }
            set
            {
                fActAcceleration = value;
            }
        }
        public double FSetTorque
        {
            get
            {
                return fSetTorque;
            }
            set
            {
                fSetTorque = value;
            }
        }
        public double FActTorque
        {
            get
            {
                return fActTorque;
            }
            set
            {
                fActTorque = value;
            }
        }

        /// <summary>
        /// Plain flag with a default of false; nothing in this class resets it after it is set.
        /// </summary>
        public bool ErrorClearFlag
        {
            get
            {
                return errorClearFlag;
            }
            set
            {
                errorClearFlag = value;
            }
        }
    }
}
