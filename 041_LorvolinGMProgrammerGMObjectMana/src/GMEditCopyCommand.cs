/*
 * Customizes the standard copy command. It keeps the base class's enabled rules and pass-throughs
 * and replaces only the per-node visibility check. A node cannot be copied when it is a default
 * object, a Robot body, or a child of a UnitConfigurationParam parent named Unit_Configuration.
 * With several nodes selected, any one such node hides the command.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using Lorvolin.GMProgrammer.GMCommon;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.DeviceObject;

    /// <summary>
    /// GM Edit copy コマンド
    /// </summary>
    [TypeGuid("{F1210787-BEBC-4805-A99B-76142FD3E887}")]
    public class GMEditCopyCommand : GMEditCommandBase, ICustomizedStandardCommand
    {
        /// <summary>
        /// 元のコマンドのGUID（OEMのGUIDが設定される）
        /// </summary>
        public override System.Guid OriginalCommandGuid
        {
            // Ties this customization to the copy command.
            get { return GMProgrammerGuidDefine.GUIDEDITCOPYCOMMAND; }
        }

        /// <summary>
        /// コマンドの表示可否
        /// </summary>
        /// <remarks>複数選択時にnodeが複数指定されてるので、それに対してチェックを行う</remarks>
        /// <returns>true:表示、false:非表示</returns>
        protected override bool CheckVisibleCommand(ISVNode node)
        {
            if (node != null)
            {
                // コピーを行わないオブジェクト
                if (GMStructuredViewHelper.CheckDefaultObject(node))
                {
                    return false;
                }

                // Robot：Robot本体（ICI_PV700）、Robot本体（SXLシリーズ）
                if (GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.Robot) || 
                    GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.RobotSXL))
                {
                    // Robot bodies are matched by device identification, whatever their object
                    // type.
                    return false;
                }

                // Unit_Configurationの子要素
                if (GMStructuredViewHelper.IsParent(node, SpecifiedObject.UnitConfigurationParam) &&
                    node.Parent.GetObjectToRead().Name == "Unit_Configuration")
                {
                    // Both parts must hold: a parent of the UnitConfigurationParam kind, and that
                    // parent's object Name equal to "Unit_Configuration", compared
                    // case-sensitively with ==. A parent of that kind with any other name leaves
                    // its children copyable.
                    return false;
                }
            }
            return true;
        }
    }
}
