/*
 * Pairs a function-block error identifier with a numeric timestamp and formats that timestamp as
 * days, hours, minutes, seconds and milliseconds.
 */
using System;
using System.Xml.Serialization;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning.Watch.Vo
{
    public class FbeFBError
    {
        /// <summary>
        /// Null until set; DataGridErrorView calls Equals on WID, so it must be assigned before an
        /// error is displayed.
        /// </summary>
        private string wID = null;
        private ulong timestamp = 0;

        public FbeFBError()
        {

        }

        public String WID
        {
            get 
            { 
                return wID; 
            }
            set 
            { 
                wID = value; 
            }
        }
        public ulong Timestamp
        {
            get 
            { 
                return timestamp; 
            }
            set 
            { 
                timestamp = value; 
            }
        }

        /// <summary>
        /// Treats Timestamp as milliseconds and peels off each unit with modulo and division; for
        /// example, 90061001 becomes "1d1h1m1s1ms".
        /// </summary>
        public string GetStrTimeStamp()
        {
            int nMilSecond;
            int nSecond;
            int nMinute;
            int nHour;
            int nDay;

            ulong nTimeStamp = this.Timestamp;

            nMilSecond = (int)(nTimeStamp % 1000);
            nTimeStamp /= 1000;

            nSecond = (int)(nTimeStamp % 60);
            nTimeStamp /= 60;

            nMinute = (int)(nTimeStamp % 60);
            nTimeStamp /= 60;

            nHour = (int)(nTimeStamp % 24);
            nTimeStamp /= 24;

            // Whatever remains after removing whole hours becomes the day count, with no upper
            // unit.
            nDay = (int)nTimeStamp;

            return nDay.ToString()
                    + "d"
                    + nHour.ToString()
                    + "h"
                    + nMinute.ToString()
                    + "m"
                    + nSecond.ToString()
                    + "s"
                    + nMilSecond.ToString()
                    + "ms";
        }
    }
}
