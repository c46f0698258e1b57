/*
 * Extends IStandardCommand with settable values that a command object carries: two flags, a
 * gateway name, a timeout and an online device.
 */
using System.Windows.Forms;
using _3S.ElreVia.Core.Commands;

namespace Lorvolin.GMProgrammer.GMCommonComponent
{
    /// <summary>
    /// コマンドクラスに転送するためのIF
    /// </summary>
    public interface ICommandIF : IStandardCommand
    {
        bool Flag { get; set; }
        bool AddUSBFlag { get; set;}
        string GatewayName { get; set; }
        int TimeOutValue { get; set; }
        _3S.ElreVia.Core.Online.IOnlineDevice3 OnlineDevice { get; set; }
    }
}
