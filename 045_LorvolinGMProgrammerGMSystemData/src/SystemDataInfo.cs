/*
 * Holds system data as a StatusInfo plus four extra string values. ExValue1 carries the device
 * topology change flag and ExValue3 the running time in hours, both as text.
 */
namespace Lorvolin.GMProgrammer.GMSystemData
{
    public class SystemDataInfo : StatusInfo
    {
        #region 成员
        private string exValue1;
        /// <summary>
        /// 设备拓扑更改标志
        /// </summary>
        public string ExValue1
        {
            get { return exValue1; }
            set { exValue1 = value; }
        }

        private string exValue2;
        public string ExValue2
        {
            get { return exValue2; }
            set { exValue2 = value; }
        }

        private string exValue3;
        /// <summary>
        /// 运行时间（单位小时）
        /// </summary>
        public string ExValue3
        {
            get { return exValue3; }
            set { exValue3 = value; }
        }

        private string exValue4;
        public string ExValue4
        {
            get { return exValue4; }
            set { exValue4 = value; }
        }
        #endregion

        /// <summary>
        /// Only calls the base constructor, so all four extra values start as null.
        /// </summary>
        public SystemDataInfo() : base()
        {

        }
    }
}
