using System;
using System.Linq;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The SoftMotion editor of one drive connector: the SoftMotion Light page for the light drives,
    /// the scaling and mapping page for the others. It is the pages' device context.
    /// </summary>
    internal class SoftMotionDriveEditor : IConnectorEditor, ISMDeviceContext
    {
        private readonly int m_nModuleType;
        private ISMEditorPage m_page;

        public SoftMotionDriveEditor(int nModuleType)
        {
            m_nModuleType = nModuleType;
        }

        public IEditorPage[] Pages => m_page == null ? new IEditorPage[0] : new IEditorPage[] { m_page };

        public int ConnectorId { get; set; }

        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        /// <summary>
        /// The first call makes the page, later ones show the drive's parameters again.
        /// </summary>
        public void Reload()
        {
            if (m_page == null)
            {
                bool bLight = m_nModuleType == SMConstants.SML_DRIVE_CAN || m_nModuleType == SMConstants.SML_DRIVE_ETHERCAT || m_nModuleType == SMConstants.SML_DRIVE_CiA402_GENERIC;
                m_page = bLight ? (ISMEditorPage)new SoftMotionLightPage(this) : new ScalingMappingPage(this);
            }
            m_page.ReadParams();
        }

        /// <summary>
        /// The page writes each edit into the drive at once; once the device is stored it shows
        /// what the drive now holds.
        /// </summary>
        public void Save(bool bCommit)
        {
            if (bCommit)
            {
                m_page?.ReadParams();
            }
        }

        public void Dispose()
        {
            m_page?.Control.Dispose();
        }

        public IConnector GetConnector(bool bToModify)
        {
            return ConnectorEditorFrame?.GetConnector(ConnectorId, bToModify);
        }

        public IDeviceObject GetDevice(bool loadAndWriteAccess)
        {
            return ConnectorEditorFrame?.GetAssociatedDeviceObject(loadAndWriteAccess);
        }

        public IConnectorEditorFrame GetConnectorEditorFrame()
        {
            return ConnectorEditorFrame;
        }

        /// <summary>
        /// The application below the drive's top device, where its axis runs; empty if there is none.
        /// </summary>
        public Guid GetAppGuid()
        {
            IMetaObject mo = GetDevice(false)?.MetaObject;
            if (mo == null)
                return Guid.Empty;
            IObjectManager objMgr = APEnvironment.ObjectMgr;
            IMetaObjectStub mosRoot = objMgr.GetMetaObjectStub(mo.ProjectHandle, mo.ObjectGuid);
            while (mosRoot.ParentObjectGuid != Guid.Empty)
                mosRoot = objMgr.GetMetaObjectStub(mo.ProjectHandle, mosRoot.ParentObjectGuid);
            return objMgr.GetAllMetaObjectStubs<IApplicationObject>(mo.ProjectHandle, mosRoot.ObjectGuid).Select(mos => mos.ObjectGuid).FirstOrDefault();
        }
    }
}
