using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Finds the kinematics function blocks of a project and its libraries.
    /// </summary>
    public interface IKinematicFBUtils
    {
        string KinematicInterfaceName { get; }

        string PositionKinematicInterfaceName { get; }

        string ToolKinematicInterfaceName { get; }

        string Vendor3S { get; }

        string VendorCDS { get; }

        bool ExtendsFB(ISignature2 sig, string stLibTitle, string stLibVendor, string stFBName);

        /// <summary>
        /// Searches a single application by guid.
        /// </summary>
        IKinematicFB FindKinematicFB(Guid gdApp, string stFBName);

        bool IsKinematicFBSignature(ISignature sig, string stInterfaceName);

        /// <summary>
        /// Takes a project handle as well as the application guid, unlike FindKinematicFB, which
        /// takes only the application.
        /// </summary>
        IEnumerable<IKinematicFB> LookupKinematics(int nProj, Guid gdApp, string stInterfaceName);
    }
}
