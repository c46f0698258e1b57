// Stand-in for the host IDE platform: the online user interface services, version 3: log in an application.
using System;

namespace _3S.ElreVia.OnlineUI
{
    public interface IOnlineUIServices3 : IOnlineUIServices
    {
        void Login(Guid applicationGuid);
    }
}
