/*
 * Adds a status icon to axis group entries in the navigator while the parent object is logged in.
 * GetAdditionalRenderingCallback gives RenderingCallback to the control, and the other callback
 * getters return null. RenderingCallback skips the entry if it is not an axis group, if the parent
 * is offline, or if there is no valid online info. Otherwise it appends one icon chosen by
 * GetIconFromInfo from the license and group state. The icons are loaded once into static fields
 * and shared by every instance.
 */
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.NavigatorControl;

namespace _3S.ElreVia.AxisGroupObject {
  [TypeGuid("{72D6B94F-B2F4-4EC6-A486-DD8206394B2F}")]
  public class AxisGroupNavigatorControlExtension : INavigatorControlExtension3 {
    static readonly Icon ICON_OK = Common.LoadIcon(
      "Module_Ok.ico");
    static readonly Icon ICON_WRN = Common.LoadIcon(
      "Module_Warning.ico");
    static readonly Icon ICON_ERR = Common.LoadIcon(
      "Module_Error.ico");
    static readonly Icon ICON_LIC = Common.LoadIcon(
      "Module_NoLicense.ico");

    public NavigatorProjectRenderingCallback GetProjectRenderingCallback(INavigatorControl control) {
      return null;
    }

    public NavigatorIconCallback GetAdditionalIconCallback(INavigatorControl control) {
      return null;
    }

    public NavigatorControlFilterCallback GetAdditionalFilterCallback(INavigatorControl control) {
      return null;
    }

    // status icon from online values
    public void RenderingCallback(INavigatorControl control, IMetaObjectStub metaObject,
      object data, ref string stText, ref Color foreColor, ref Color backColor,
      ref FontStyle fontStyle, ref Icon[] decoratingIcons) {

      // Entries that are not axis groups leave the text, colors and icons exactly as they came in.
      if (!OH.HasObjType<IAxisGroupObject>(metaObject)) {
        return;
      }
      if (!Common.IsLoggedIn(metaObject.ParentObjectGuid)) {
        return;
      }

      IAxisGroupOnlineStatus info = APEnvironment.AxisGroupOnlineAccess.GetInfo(metaObject.ObjectGuid);
      if (info == null || !info.IsValid) {
        return; // nothing to draw
      }

      // Appends instead of replacing, so icons that were already set stay. For example, an array
      // of 2 icons grows to 3, and the status icon goes at index 2.
      if (decoratingIcons == null) {
        decoratingIcons = new Icon[1];
      } else {
        int lastIndex = decoratingIcons.Length;
        System.Array.Resize(ref decoratingIcons, lastIndex + 1);
      }
      decoratingIcons[decoratingIcons.Length - 1] = GetIconFromInfo(info);
    }

    /// <summary>
    /// The order of checks sets priority. A missing, unknown or unchecked license gives the error
    /// icon even if the group is fine. A group error comes next. The license icon appears only for
    /// a timed-out evaluation when the group is not in error. Anything else gives the OK icon.
    /// </summary>
    static Icon GetIconFromInfo(IAxisGroupOnlineStatus info) {
      if (info.LicenseState == AxisGroupLicenseState.LicenseMissing
        || info.LicenseState == AxisGroupLicenseState.Unknown
        || info.LicenseState == AxisGroupLicenseState.NotChecked) {
        return ICON_ERR;
      } else if (info.GroupState == AxisGroupState.Error) {
        return ICON_ERR;
      } else if (info.LicenseState == AxisGroupLicenseState.EvaluationTimedOut) {
        return ICON_LIC;
      }
      return ICON_OK;
    }

    public NavigatorRenderingCallback GetAdditionalRenderingCallback(INavigatorControl control) {
      return new NavigatorRenderingCallback(this.RenderingCallback);
    }
  }
}
