// Stand-in for the host IDE platform: the auto-declare dialog that declares a new variable.
using System;

namespace _3S.ElreVia.AutoDeclare
{
    public interface IAutoDeclareService4
    {
        IAutoDeclare[] Invoke2(int nProjectHandle, Guid objectGuid, string stName, bool bShowDialogOnly, string stType);
    }
}
