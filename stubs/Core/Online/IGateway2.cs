// Stand-in for the host IDE platform: a gateway that resolves block driver addresses.
using System;
using _3S.ElreVia.Core.Online.GwClient;

namespace _3S.ElreVia.Core.Online
{
    public interface IGateway2 : IGateway
    {
        IAsyncResult BeginResolveBlockDriverAddress(BlockDriverType blockDriverType, byte byFlags, byte byAddressBitLength, byte[] address, EnumDevicesCallback deviceCallback, AsyncCallback completedCallback, object asyncState);

        void EndResolveBlockDriverAddress(IAsyncResult asyncResult);
    }
}
