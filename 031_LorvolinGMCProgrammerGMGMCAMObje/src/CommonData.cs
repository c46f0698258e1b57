/*
 * Keeps one static array of six numeric strings, typed as object and shared without constructing
 * an instance.
 */
namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    public class CommonData
    {
        public CommonData()
        {

        }

        /// <summary>
        /// 属性表内区分常量(固定值)
        /// </summary>
        public readonly static object[] CamPropertyPoints = { "128", "256", "1001", "3601", "10001", "30001" };
    }
}
