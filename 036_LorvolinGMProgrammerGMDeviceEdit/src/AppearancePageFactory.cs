/*
 * Tailors the device editor pages for particular devices. For each page, ShowEditor matches the
 * connected device's type number and upper-cased Id string against fixed lists. It then either
 * sets bShowEditor to false for selected pages or hides, disables or replaces individual WinForms
 * controls inside the page. Those control edits go through the private helpers HideBusCycle,
 * HideEtherCATGeneralComponent and HideEtherCATPositionLag, which find controls by fixed child
 * index or by control name, so they depend on the exact layout of each page. SortPages separately
 * reorders the page list by page title, and both interface methods return 200 on success and -1 on
 * failure.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMDeviceEditor
{
    /// <summary>
    /// Implements IAppearancePageFactory2 with no instance fields, so each call decides only from
    /// its arguments and from device and project objects looked up through the connector and
    /// GMObjectsHelper.
    /// </summary>
    [TypeGuidAttribute("{870598DD-D638-4BBB-BFBF-5C0360539662}")]
    public class AppearancePageFactory : IAppearancePageFactory2
    {
        #region Interface implemented
        /// <summary>gets the product name</summary>
        public string AssemblyProduct
        {
            get
            {
                // Reads the AssemblyProductAttribute of the assembly that contains this class,
                // without inherited attributes; an assembly without one yields an empty string
                // rather than an exception.
                object[] customAttributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
                if (customAttributes.Length == 0)
                {
                    return string.Empty;
                }
                return ((System.Reflection.AssemblyProductAttribute)customAttributes[0]).Product;
            }
        }

        /// <summary>
        /// Shows the editor.
        /// </summary>
        /// <param name="nProjectHandle">The project handle.</param>
        /// <param name="objectGuid">The object GUID.</param>
        /// <param name="connector">The connector.</param>
        /// <param name="page">The page.</param>
        /// <param name="bShowEditor">The b show editor.</param>
        /// <returns></returns>
        public int ShowEditor(int nProjectHandle, Guid objectGuid, IConnector connector, IEditorPage page, out bool bShowEditor)
        {
            // Filled only on the ParameterEditor path further down, where it holds the device
            // object of the edited object's parent.
            IDeviceObject deviceSelected = null;
            // Defaults to true: every path that does not clear it, including both early -1
            // returns, leaves the page shown.
            bShowEditor = true;

            if (page == null)
            {
                return -1;
            }

            // The type and Id of this device drive almost every rule below; without a device the
            // call reports failure.
            IDeviceObject device = connector.GetDeviceObject();
            if (device == null)
            {
                return -1;
            }

            // Only appearance pages carry a PageIdentifier, so any other page kind skips all rules
            // and reaches the final return 200 with the page shown.
            if (page is IEditorPageAppearance)
            {
                IEditorPageAppearance pageAppearance = page as IEditorPageAppearance;
                if (pageAppearance == null) { return -1; }
                int deviceType = connector.GetDeviceObject().DeviceIdentification.Type;
                // The Id is upper-cased once so that later case-sensitive comparisons such as
                // "0000 0001".Equals(deviceId) still match; a new Id containing letters must be
                // written in upper case there or compared with OrdinalIgnoreCase.
                string deviceId = connector.GetDeviceObject().DeviceIdentification.Id.ToUpper();
                // Key for the SLOTDEVICEPARAMETERIDDICTIONARY lookup below, pairing the type
                // number with the upper-cased Id.
                var typeIdTuple = Tuple.Create(deviceType, deviceId);

                // This check stands alone rather than in the else-if chain that follows, so a
                // matching device whose page is not LoggerPage still runs through all the later
                // rules.
                if (((deviceType == 110 && "0000 0002".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                    || (deviceType == 120 && "0000 1016".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                    || (deviceType == 120 && "16A9 1016".Equals(deviceId, StringComparison.OrdinalIgnoreCase)))
                    || (deviceType == 100 && ("0000 100B".Equals(deviceId, StringComparison.OrdinalIgnoreCase)))
                    || (deviceType == 100 && ("16A9 100B".Equals(deviceId, StringComparison.OrdinalIgnoreCase)))
                    || deviceType == 101)
                {
                    if (pageAppearance.PageIdentifier.Equals("LoggerPage"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                // Start of an else-if chain in which at most one device group is tested; a
                // matching device whose page is not named in its branch falls through to the
                // authorization rules below.
                if (deviceType == 1029 && ("16A9 5020".Equals(deviceId, StringComparison.OrdinalIgnoreCase) ||
                    "16A9 5021".Equals(deviceId, StringComparison.OrdinalIgnoreCase)))
                {
                    if (pageAppearance.PageIdentifier.Equals("SM_Commissioning"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                    else if (page.Control.Name.Equals("IoMappingEditorPage") || pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (deviceType == 110 && "0000 0002".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                {
                    if (pageAppearance.PageIdentifier.Equals("EthernetPage")
                    || pageAppearance.PageIdentifier.Equals("EthernetSystemConfigPage"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                    else if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (GMCommon.GMObjectsHelper.CheckDeviceIdentification(connector.GetDeviceObject().MetaObject, GMCommon.DeviceIdentifire.GM_NETIF))
                {
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (((deviceType == 40000 && "16A9 0100".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                || (deviceType == 40000 && "16A9 0120".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                || (deviceType == 40000 && "16A9 0110".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                || (deviceType == 40000 && "16A9 0200".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                || (deviceType == 40000 && "16A9 0206".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                || (deviceType == 40000 && "16A9 0202".Equals(deviceId, StringComparison.OrdinalIgnoreCase))))
                {
                    // The IO mapping page is hidden only in its IEC object variant, recognised by
                    // its resource page title or by its control name; other IOMappingEditor pages
                    // stay.
                    if (pageAppearance.PageIdentifier.Equals("IOMappingEditor") && (page.PageName.Equals(GMCommon.Properties.Resources.PAGE_NAME_UINT_IEC_OBJECT) || page.Control.Name.Equals("IECObjectsPage")))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                // Pages hidden for the devices of the next branch; the list is local, so the
                // version-dependent removal below affects only this call.
                List<string> authorizationPageList = new List<string>() { "BackupAndRestorePage", "UpDownloadPage", "SymbolAuthorizationPage", "PLCOptionsPage", "PLCShellPage", "LicensedSoftwareMetrics" };
                if (GMCommon.GMCommonUtil.CheckDeviceVersion(new Version(1, 5, 1, 0)))
                {
                    authorizationPageList.Remove("SymbolAuthorizationPage");
                }
                // From here each matching branch ends the call: listed pages are hidden, and any
                // other page goes through HideBusCycle and returns 200 still shown, so the rules
                // further down never run for these devices. The only exception is ParameterEditor
                // in this first group when its version test fails; it falls through.
                if (deviceType == 4102 && "16A9 0001".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                   || deviceType == 4102 && "16A9 0002".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                   || deviceType == 4102 && "16A9 0006".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                   || deviceType == 4102 && "16A9 0007".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                   || deviceType == 4102 && "16A9 0008".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                   || deviceType == 4097 && "0000 000a".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                  )
                {
                    if (authorizationPageList.Contains(pageAppearance.PageIdentifier))
                    {

                        bShowEditor = false;
                        return 200;
                    }
                    else if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        Version version;
                        if (Version.TryParse(((IDeviceObject5)device).DeviceIdentificationNoSimulation.Version, out version))
                        {
                            if (version >= new Version(1, 3, 1, 0))
                            {
                                bShowEditor = false;
                                return 200;
                            }
                        }
                    }
                    else
                    {
                        // Other pages of these devices stay shown, but HideBusCycle may rework
                        // their controls first; the return skips every rule below.
                        HideBusCycle(page, deviceType, deviceId);
                        return 200;
                    }
                }
                else if ((deviceType == 40000 && "16A9 0100".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                   || (deviceType == 40000 && "16A9 0120".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                   || (deviceType == 40000 && "16A9 0200".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                   || (deviceType == 40000 && "16A9 0206".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                   || (deviceType == 40000 && "16A9 0207".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                   )
                {
                    // For this second group of type 40000 Ids, ParameterEditor is hidden, and
                    // every other page is passed to HideBusCycle before the call ends with that
                    // page shown.
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                    else
                    {
                        HideBusCycle(page, deviceType, deviceId);
                        return 200;
                    }
                }
                else if (typeIdTuple != null && Lorvolin.GMProgrammer.GMCommon.GMProgrammerDefine.SLOTDEVICEPARAMETERIDDICTIONARY.ContainsKey(typeIdTuple))
                {
                    // Devices whose type/Id pair is a key of SLOTDEVICEPARAMETERIDDICTIONARY lose
                    // ParameterEditor. Their IO mapping page, found by control name, is hidden
                    // only for the five type 40000 Ids listed, and all remaining pages go through
                    // HideBusCycle.
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                    else if (page.Control.Name.Equals("IoMappingEditorPage"))
                    {
                        if ((deviceType == 40000 && "16A9 0601".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                            || (deviceType == 40000 && "16A9 0600".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                            || (deviceType == 40000 && "16A9 0801".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                            || (deviceType == 40000 && "16A9 0804".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                            || (deviceType == 40000 && "16A9 0805".Equals(deviceId, StringComparison.OrdinalIgnoreCase)))
                        {
                            bShowEditor = false;
                            return 200;
                        }
                        else
                        {
                            HideBusCycle(page, deviceType, deviceId);
                            return 200;
                        }
                    }
                    else
                    {
                        HideBusCycle(page, deviceType, deviceId);
                        return 200;
                    }
                }
                // Reached by devices outside the three groups above and by the ParameterEditor
                // fall-through. HideBusCycle checks type and Id itself, so it changes nothing
                // unless the device matches its own lists.
                HideBusCycle(page, deviceType, deviceId);

                #region blank somthings in iomapping box
                // Each Id in this chain only hides ParameterEditor; the first type/Id pair that
                // matches decides, and other pages continue to the later rules.
                if (deviceType == 92
                 && "0000 0001".Equals(deviceId))
                {
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (deviceType == 90
                 && "0000 0002".Equals(deviceId))
                {
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (deviceType == 91
                 && "0000 0001".Equals(deviceId))
                {
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (deviceType == 94
                 && "0000 0001".Equals(deviceId))
                {
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                else if (deviceType == 88
                 && "0000 0003".Equals(deviceId))
                {
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                #endregion

                #region blank somthings in modbus tcp slave gateway
                // This if and the next are independent of each other and of the chain above; type
                // 115 with Id "0000 0002" loses only ModbusTCPSlaveGatewayPage.
                if (deviceType == 115
                 && "0000 0002".Equals(deviceId))
                {
                    if (pageAppearance.PageIdentifier.Equals("ModbusTCPSlaveGatewayPage"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                // Without braces the inner if is the whole body. For type 8000 the IO mapping
                // page, matched by control name, and ParameterEditor are hidden.
                if (deviceType == 8000 && "16A9 5000".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
                    if (page.Control.Name.Equals("IoMappingEditorPage") || pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                    {
                        bShowEditor = false;
                        return 200;
                    }
                #endregion

                #region blank some pages for EtherCat
                if (deviceType == 64
                    && (deviceId.Equals("0000 1002", StringComparison.OrdinalIgnoreCase) || deviceId.Equals("0000 0001", StringComparison.OrdinalIgnoreCase)))
                {
                    // The master editor page is edited in place before the page checks, so for
                    // these two Ids it is shown with reduced controls, while ParameterEditor,
                    // LoggerPage and the IO mapping page are hidden.
                    HideEtherCATGeneralComponent(page, deviceType, deviceId);
                    //blank iomapping editor page and parameter editor page of ethercat device
                    if (pageAppearance.PageIdentifier.Equals("ParameterEditor")
                        || pageAppearance.PageIdentifier.Equals("LoggerPage")
                        || page.Control.Name.Equals("IoMappingEditorPage")
                        )
                    {
                        bShowEditor = false;
                        return 200;
                    }
                }
                #endregion

                // This rule looks at the parent of the edited object rather than at the
                // connector's device: the object's meta object is fetched first, then its
                // parent's.
                if (pageAppearance.PageIdentifier.Equals("ParameterEditor"))
                {
                    var metaObject = GMCommon.GMObjectsHelper.GetMetaObject(nProjectHandle, objectGuid);
                    if (metaObject != null)
                    {
                        metaObject = GMCommon.GMObjectsHelper.GetMetaObject(nProjectHandle, metaObject.ParentObjectGuid);
                        deviceSelected = (metaObject?.Object as IDeviceObject);
                        if (metaObject != null && deviceSelected != null)
                        {
                            // && binds tighter than ||, so the test reads (type 64 and one of the
                            // two Ids) or type 65. Here the raw Id is compared case-sensitively.
                            // Example: a type 65 parent with any Id hides the page; a type 64
                            // parent with "0000 0003" does not.
                            if ((deviceSelected.DeviceIdentification.Type == 64) &&
                                (deviceSelected.DeviceIdentification.Id.Equals("0000 1002") ||
                                deviceSelected.DeviceIdentification.Id.Equals("0000 0001")) ||
                                deviceSelected.DeviceIdentification.Type == 65)
                            {
                                bShowEditor = false;
                                return 200;
                            }
                        }
                    }
                }

                #region blank Postion Lag
                // Runs for every appearance page that gets this far, whatever its identifier; the
                // helper filters by page and ancestry itself.
                HideEtherCATPositionLag(page, nProjectHandle, objectGuid);
                #endregion
            }

            // Success code for non-appearance pages and for every path that did not hide the page.
            return 200;
        }



        /// <summary>
        /// Sorts the pages.
        /// </summary>
        /// <param name="nProjectHandle">The project handle.</param>
        /// <param name="objectGuid">The object GUID.</param>
        /// <param name="pages">The pages.</param>
        /// <param name="sortedPages">The sorted pages.</param>
        /// <returns></returns>
        public int SortPages(int nProjectHandle, Guid objectGuid, List<IEditorPage> pages, out List<IEditorPage> sortedPages)
        {
            // sortedPages is assigned before the try, so the out value exists even when -1 is
            // returned. It starts as a copy so that the foreach can walk pages while the copy is
            // reordered.
            sortedPages = new List<IEditorPage>();
            IEditorPage initConfigPage = null;
            try
            {
                for (int i = 0; i < pages.Count; i++)
                {
                    sortedPages.Add(pages[i]);
                }
                // Pages are moved in input order, so a later move shifts an earlier one. Example:
                // [X, TTIM, Y, LAN] copies unchanged; TTIM is removed and reinserted at 1, which
                // changes nothing; LAN then goes to 0, giving [LAN, X, TTIM, Y], so the title page
                // ends at index 2.
                foreach (IEditorPage tempPage in pages)
                {
                    // Titles are matched by exact, case-sensitive equality with the resource
                    // strings; a page matching none of them keeps its relative position.
                    if (Resources.TTIM_TITLE_PAGE_NAME.Equals(tempPage.PageName))
                    {
                        sortedPages.Remove(tempPage);
                        sortedPages.Insert(1, tempPage);
                    }
                    else if (tempPage.PageName.Equals(Resources.InitialConfigPage_Title))
                    {
                        // The initial configuration page is held back and inserted at index 0
                        // after the loop, so it ends up first and pushes every other page,
                        // including the LAN port page, one place down.
                        sortedPages.Remove(tempPage);
                        initConfigPage = tempPage;
                    }
                    else if (tempPage.PageName.Equals(Resources.LANPortPageName))
                    {
                        sortedPages.Remove(tempPage);
                        sortedPages.Insert(0, tempPage);

                    }
                    else if (tempPage.PageName.Equals(Resources.CommissioningPageName))
                    {
                        sortedPages.Remove(tempPage);
                        sortedPages.Insert(2, tempPage);
                    }
                    else if (tempPage.PageName.Equals(Resources.HomingEditorPageName))
                    {
                        sortedPages.Remove(tempPage);
                        sortedPages.Insert(3, tempPage);
                    }
                    else if (tempPage.PageName.Equals(Resources.PAGE_NAME_PLC_SHELL))
                    {
                        sortedPages.Remove(tempPage);
                        // Insert needs an index no larger than the current Count. Example: with
                        // four pages including the shell page, Count is 3 after removal, so
                        // Insert(6) throws and the catch returns -1; the smaller indexes above
                        // fail the same way on short lists.
                        sortedPages.Insert(6, tempPage);
                    }
                }

                if (initConfigPage != null)
                {
                    sortedPages.Insert(0, initConfigPage);
                }
                return 200;         // Success
            }
            catch
            {
                // Any exception, including a null page list or a null page title, yields -1;
                // sortedPages then holds whatever order had been reached.
                return -1;
            }

        }

        /// <summary>
        /// hide local bus cycle task
        /// </summary>
        private static void HideBusCycle(IEditorPage page, int deviceType, string deviceId)
        {
            // Two independent device groups: these type 40000 Ids get IO mapping controls hidden,
            // and the 4102/4097 Ids below get their communication page changed; a device in
            // neither group leaves the page untouched.
            if (deviceType == 40000 && "16A9 0100".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0120".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0110".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0200".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0206".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0207".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0202".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0203".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0400".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
            || deviceType == 40000 && "16A9 0500".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
            {
                // Only pages whose title ends with the COMMON_IO_MAPPING resource text are edited.
                if (page.PageName.EndsWith(GMCommon.Properties.Resources.COMMON_IO_MAPPING))
                {
                    // Controls are reached by fixed child positions, so the page's control tree
                    // must have children at these positions. The type and name test then confirms
                    // the slot holds the expected control before hiding it, and leaves the slot
                    // alone if something else is there.
                    if (typeof(Label).IsAssignableFrom(page.Control.Controls[0].Controls[0].Controls[1].GetType())
                        && ((Label)page.Control.Controls[0].Controls[0].Controls[1]).Name.Equals("label5"))
                    {
                        ((Label)page.Control.Controls[0].Controls[0].Controls[1]).Visible = false;
                    }
                    if (typeof(ComboBox).IsAssignableFrom(page.Control.Controls[0].Controls[0].Controls[2].GetType())
                        && ((ComboBox)page.Control.Controls[0].Controls[0].Controls[2]).Name.Equals("_comboUpdateVariables"))
                    {
                        ((ComboBox)page.Control.Controls[0].Controls[0].Controls[2]).Visible = false;
                    }
                    if (typeof(GroupBox).IsAssignableFrom(page.Control.Controls[0].Controls[3].Controls[0].GetType())
                        && ((GroupBox)page.Control.Controls[0].Controls[3].Controls[0]).Name.Equals("_grpBoxTask"))
                    {
                        ((GroupBox)page.Control.Controls[0].Controls[3].Controls[0]).Visible = false;
                    }
                }
            }
            if (deviceType == 4102
                 && "16A9 0001".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                 ||
                deviceType == 4102
                 && "16A9 0002".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                 ||
                deviceType == 4102
                 && "16A9 0006".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                 ||
                deviceType == 4102
                 && "16A9 0007".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                ||
                deviceType == 4102
                 && "16A9 0008".Equals(deviceId, StringComparison.OrdinalIgnoreCase)
                ||
               deviceType == 4097
                 && "0000 000a".Equals(deviceId, StringComparison.OrdinalIgnoreCase))
            {
                // The type test comes first, so pages without a PageIdentifier are skipped before
                // the cast.
                if (page is IEditorPageAppearance && ((IEditorPageAppearance)page).PageIdentifier.Equals("CommunicationPage"))
                {
                    //blank learn more link
                    if (typeof(LinkLabel).IsAssignableFrom(page.Control.Controls[0].GetType()) && ((LinkLabel)page.Control.Controls[0]).Name.Equals("_lbLearnMore"))
                    {
                        ((LinkLabel)page.Control.Controls[0]).Visible = false;
                    }
                    //replace refresh link-button by btn
                    if (typeof(ToolStrip).IsAssignableFrom(page.Control.Controls[6].GetType()) && ((ToolStrip)page.Control.Controls[6]).Name.Equals("_toolStrip"))
                    {
                        // The first tool strip item is removed and the new button takes its slot,
                        // so the strip must hold at least one item or RemoveAt(0) throws. Running
                        // this again on the same page removes the previously added button and
                        // inserts a fresh one.
                        ToolStrip toolStrip = (ToolStrip)page.Control.Controls[6];
                        ToolStripButton scanNetwork = new ToolStripButton();
                        scanNetwork.DisplayStyle = ToolStripItemDisplayStyle.Text;
                        scanNetwork.Text = Resources.ToolStripBtnScanNetwork;
                        scanNetwork.Name = "btnScanNetwork";
                        // The handler is static and resolves the scan command only when clicked,
                        // so the button keeps no reference to this factory.
                        scanNetwork.Click += new EventHandler(ScanNetworkClick);

                        //remove refresh
                        toolStrip.Items.RemoveAt(0);
                        //insert btn
                        toolStrip.Items.Insert(0, scanNetwork);

                    }
                }

            }
        }

        /// <summary>
        /// Works only on EthercatMasterEditorPage for type 64 with Ids "0000 1002" or "0000 0001",
        /// repeating the caller's device check. Each control is looked up by name under fixed
        /// containers and type-checked, and changes are made only when all eleven type checks pass.
        /// If page.Control or a container reached through ?. is null, the argument becomes null and
        /// IsAssignableFrom returns false. The redundancy check box and numericUpDown1 are disabled
        /// rather than hidden.
        /// </summary>
        private static void HideEtherCATGeneralComponent(IEditorPage page, int deviceType, string deviceId)
        {

            if (deviceType == 64
                && (deviceId.Equals("0000 1002", StringComparison.OrdinalIgnoreCase) || deviceId.Equals("0000 0001", StringComparison.OrdinalIgnoreCase)))
            {
                //blank general page of ethercat master and slave
                if (page is IEditorPageAppearance && ((IEditorPageAppearance)page).PageIdentifier.Equals("EthercatMasterEditorPage"))
                {
                    if (typeof(CheckBox).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_ckbEnableRedundancy"].GetType())
                        && typeof(Button).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_btnBrowse"].GetType())
                        && typeof(Label).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["label3"].GetType())
                        && typeof(TextBox).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_DeviceSource"].GetType())
                        && typeof(Label).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["label1"].GetType())
                        && typeof(TextBox).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_tbNetworkName"].GetType())
                        && typeof(RadioButton).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_rbSelectByMac"].GetType())
                        && typeof(RadioButton).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_rbSelectByName"].GetType())
                        && typeof(CheckBox).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_ckbExactName"].GetType())
                        && typeof(NumericUpDown).IsAssignableFrom(page.Control?.Controls[0]?.Controls["panel7"]?.Controls[1]?.Controls["numericUpDown1"].GetType())
                        && typeof(Panel).IsAssignableFrom(page.Control?.Controls[0]?.Controls["_panelMailbox"].GetType()))
                    {
                        ((CheckBox)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_ckbEnableRedundancy"]).Enabled = false;
                        ((Button)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_btnBrowse"]).Visible = false;
                        ((Label)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["label3"]).Visible = false;
                        ((TextBox)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_DeviceSource"]).Visible = false;
                        ((Label)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["label1"]).Visible = false;
                        ((TextBox)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_tbNetworkName"]).Visible = false;
                        ((RadioButton)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_rbSelectByMac"]).Visible = false;
                        ((RadioButton)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_rbSelectByName"]).Visible = false;
                        ((CheckBox)page.Control?.Controls[0]?.Controls["_panelMacAddress"]?.Controls[0]?.Controls["_ckbExactName"]).Visible = false;
                        ((NumericUpDown)page.Control?.Controls[0]?.Controls["panel7"]?.Controls[1]?.Controls["numericUpDown1"]).Enabled = false;
                        ((Panel)page.Control?.Controls[0]?.Controls["_panelMailbox"]).Visible = false;
                    }

                }

            }
        }

        /// <summary>
        /// Skipped entirely when GMCommonUtil.CheckDeviceVersion reports true for 1.3.4.0. The walk
        /// starts at the edited object's parent and climbs until the root, where the parent GUID is
        /// empty, or until a meta object is missing. It stops at the first ancestor identified as
        /// SM3FIO, SM3FIO_V2 or THIRDPARTYECAT, whether or not the page qualifies. Only the
        /// gbPositionLag group box on the SM_Basic page is hidden.
        /// </summary>
        private static void HideEtherCATPositionLag(IEditorPage page, int nProjectHandle, Guid objectGuid)
        {
            if (GMCommon.GMCommonUtil.CheckDeviceVersion(new Version(1, 3, 4, 0)))
            {
                return;
            }
            var metaObject = GMCommon.GMObjectsHelper.GetMetaObject(nProjectHandle, objectGuid);
            while (metaObject != null && metaObject.ParentObjectGuid != Guid.Empty)
            {
                metaObject = GMCommon.GMObjectsHelper.GetMetaObject(metaObject.ProjectHandle, metaObject.ParentObjectGuid);
                if (metaObject != null && ((GMObjectsHelper.CheckDeviceIdentification(metaObject, DeviceIdentifire.SM3FIO)
                    || GMObjectsHelper.CheckDeviceIdentification(metaObject, DeviceIdentifire.SM3FIO_V2)) || GMObjectsHelper.CheckDeviceIdentification(metaObject, DeviceIdentifire.THIRDPARTYECAT)))
                {
                    IEditorPageAppearance pageAppearance = page as IEditorPageAppearance;
                    if (pageAppearance != null && pageAppearance.PageIdentifier.Equals("SM_Basic") && page.Control.Controls["gbPositionLag"] != null)
                    {
                        GroupBox postionLagBox = page.Control.Controls["gbPositionLag"] as GroupBox;
                        if (postionLagBox != null)
                        {
                            postionLagBox.Visible = false;
                            // The handler hides the group again whenever something makes it
                            // visible after this call.
                            postionLagBox.VisibleChanged += PositionLagVisibleChanged;
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Rechecks the version when the event fires. Setting Visible to false raises
        /// VisibleChanged again, but gb.Visible is then false, so the second call does nothing.
        /// </summary>
        private static void PositionLagVisibleChanged(object sender, EventArgs e)
        {
            if (!GMCommon.GMCommonUtil.CheckDeviceVersion(new Version(1, 3, 4, 0)))
            {
                GroupBox gb = sender as GroupBox;
                if (gb != null && gb.Visible)
                {
                    gb.Visible = false;
                }
            }
        }

        private static void ScanNetworkClick(object sender, EventArgs e)
        {
            // The direct cast requires the command manager to return an IStandardCommand for this
            // GUID; the command runs with its default batch arguments.
            var command = (IStandardCommand)Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDSCANNETWORKCOMMAND);
            command.ExecuteBatch(command.CreateBatchArguments());
        }



        #endregion Interface implemented
    }
}
