/*
 * Declares the contracts that device catalogue functions and child-device entries share. A
 * function reports its name, its AddDeviceContext and a catalogue filter through one interface.
 * Numbered child entries can be set from a device description, copied, deleted, tested for
 * emptiness and cloned through another.
 */
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// The values are fixed explicitly, so stored or compared integers stay the same even if the
    /// members are reordered.
    /// </summary>
    public enum FunctionMode : int
    {
        Append = 0,
        Select = 1,
        Insert = 2,
        Plug = 3,
    }

    internal interface IDeviceCatalogueFunction
    {
        /// <summary>
        /// この機能の名前を返す。
        /// </summary>
        string FunctionName { get; }

        /// <summary>
        /// AddDeviceContext を返す。
        /// </summary>
        AddDeviceContext AddDeviceContext { get; }

        /// <summary>
        /// デバイスのカタログに備える"フィルタ"を返す。
        /// </summary>
        /// <param name="filter">フィルタ</param >
        /// <param name="context">ポートのデバイス識別子</param >
        /// <param name="allow">プラグインさせたいデバイス識別子</param >
        bool GetFilter(out string[] filter, out IDeviceIdentification context, out IDeviceIdentification[] allow);
    }

  internal interface IChildDevice
  {
    int Number { get; }
    string Name { get; }
    string Model { get; }

    void Set(IDeviceDescription desc);

    void Copy(object obj);

    void Delete();

    bool IsEmpty();

    IChildDevice Clone();
  }
}
