/*
 * Tracks, for each logged-in application, the axis groups below it and their online variable
 * references, so GetInfo can return status for an axis group guid. Once all system instances
 * exist, it subscribes to compound login completion and to application logout. After login it
 * builds an AppWatcher for each logged-in application; before logout it removes and disposes that
 * application's watcher. Dispose drops both subscriptions. The shared state is m_onlineApps, keyed
 * by application object guid.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace _3S.ElreVia.AxisGroupObject
{
    [SystemInterface("PELTELOR.ElreVia.AxisGroupObject.IAxisGroupOnlineAccess")]
    [TypeGuid("{5D9EE465-9AB4-4CF7-A362-DB3830711D0E}")]
    internal sealed class AxisGroupOnlineAccess : IDisposable, IAxisGroupOnlineAccess, ISystemInstanceRequiresInitialization
    {
        ILoginService m_lis;
        readonly Dictionary<Guid, AppWatcher> m_onlineApps;

        public AxisGroupOnlineAccess()
        {
            m_onlineApps = new Dictionary<Guid, AppWatcher>();
        }

        /// <summary>
        /// Returns null if there is no primary project, the object does not exist, or no watcher is
        /// registered for its parent. The lookup keys on the stub's ParentObjectGuid, so it finds a
        /// watcher only when that parent is the logged-in application itself.
        /// </summary>
        public IAxisGroupOnlineStatus GetInfo(Guid gdObj)
        {
            IProject p = APEnvironment.Engine.Projects.PrimaryProject;
            if (p == null)
                return null;
            if (!APEnvironment.ObjectMgr.ExistsObject(p.Handle, gdObj))
                return null;
            IMetaObjectStub objStub = OH.GetStub(p.Handle, gdObj);
            AppWatcher watcher;
            if (!m_onlineApps.TryGetValue(objStub.ParentObjectGuid, out watcher))
                return null;
            return watcher.GetAxisGroup(gdObj);
        }


        #region ISystemInstanceRequiresInitialization Members

        public void OnAllSystemInstancesAvailable()
        {
            // Subscriptions are made here, after all system instances are available, rather than
            // in the constructor.
            m_lis = APEnvironment.CreateLoginService();
            m_lis.CompoundLoginFinished += new CompoundLoginFinishedHandler(OnAfterApplicationLoginFinished);
            APEnvironment.OnlineMgr.BeforeApplicationLogout += new BeforeApplicationLogoutEventHandler(OnBeforeApplicationLogout);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method.
            APEnvironment.OnlineMgr.BeforeApplicationLogout -= new BeforeApplicationLogoutEventHandler(OnBeforeApplicationLogout);
            if(m_lis != null)
            {
                m_lis.CompoundLoginFinished -= new CompoundLoginFinishedHandler(OnAfterApplicationLoginFinished);
                m_lis = null;
            }
        }

        #endregion

        /// <summary>
        /// Adds a watcher for each application guid that is logged in. Dictionary.Add throws on a
        /// guid that is already present, and a null primary project also throws. Either exception
        /// is caught and traced, and the remaining guids of that event are skipped.
        /// </summary>
        void OnAfterApplicationLoginFinished(object sender, LoginServiceEventArgs e)
        {
            try
            {
                IProject p = APEnvironment.Engine.Projects.PrimaryProject;
                foreach (Guid objectGuid in e.ApplicationObjectGuids)
                {
                    if (Common.IsLoggedIn(objectGuid))
                    {
                        AppWatcher watcher = new AppWatcher(p.Handle, objectGuid);
                        m_onlineApps.Add(objectGuid, watcher);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error on login: " + ex.ToString(), "AxisGroupObject");
            }
        }

        /// <summary>
        /// Only applications with a watcher are affected; the watcher is taken out of the map
        /// before it is disposed.
        /// </summary>
        void OnBeforeApplicationLogout(object sender, OnlineCancelEventArgs e)
        {
            AppWatcher watcher = null;
            if (m_onlineApps.TryGetValue(e.ObjectGuid, out watcher))
            {
                m_onlineApps.Remove(e.ObjectGuid);
                watcher.Dispose();
            }
        }
    }

    /// <summary>
    /// Collects the axis-group stubs among the application's sub-objects and creates
    /// AxisGroupVarRefs for each. A group whose refs fail to build is traced and left out, so
    /// GetAxisGroup returns null for it.
    /// </summary>
    class AppWatcher : IDisposable
    {
        public AppWatcher(int nProj, Guid gdApp)
        {
            m_ags = new Dictionary<Guid, AxisGroupVarRefs>();
            IEnumerable<IMetaObjectStub> stubs = Fun.Filter<IMetaObjectStub>(OH.HasType<IAxisGroupObject>, OH.SubObjectStubs(nProj, gdApp));
            foreach (IMetaObjectStub stub in stubs)
            {
                try
                {
                    AxisGroupVarRefs item = new AxisGroupVarRefs(stub);
                    m_ags.Add(stub.ObjectGuid, item);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Cannot create online var refs: " + ex.ToString(), "AxisGroupObject");
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown guid.
        /// </summary>
        public AxisGroupVarRefs GetAxisGroup(Guid gdObj)
        {
            AxisGroupVarRefs agref = null;
            m_ags.TryGetValue(gdObj, out agref);
            return agref;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes every AxisGroupVarRefs, then empties the map, so later lookups return null.
        /// </summary>
        public void Dispose()
        {
            foreach (var kv in m_ags)
            {
                kv.Value.Dispose();
            }
            m_ags.Clear();
        }

        #endregion

        private Dictionary<Guid, AxisGroupVarRefs> m_ags;
    }
}
