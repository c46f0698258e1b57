/*
 * Finds or creates project objects under an application: the task configuration, tasks, task POU
 * calls and ST POUs. FindOrCreateTask is the main path. It returns an existing task with the given
 * name. Otherwise it tries to set the device's bus cycle task, then creates a cyclic task if the
 * target supports multicore and a freewheeling task if it does not. CreateTask needs a task
 * configuration to exist already, so call CreateTaskConfigIfMissing first. Edits use ResolveW and
 * then SetObject in a finally block, so the object is stored back even if the edit throws.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.VarDeclObject;
namespace _3S.ElreVia.AxisGroupObject {
  static class ObjHelper {
    #region TaskObject, TaskConfigObject
    public static void CreateTaskConfigIfMissing(int nProj, Guid gdApp) {
      if (Guid.Empty == FindTaskConfig(nProj, gdApp)) {
        CreateTaskConfig(nProj, gdApp);
      }
    }

    /// <summary>
    /// bNeedEmptyProgram is false for an existing task. For a new task it is true only when the
    /// task object could not be marked AllowEmpty.
    /// </summary>
    public static Guid FindOrCreateTask(int nProj, Guid gdApp, string stName, byte byPrio, TimeSpan taskInterval, out bool bNeedEmptyProgram) {
      Guid gd = FindTaskByName(nProj, gdApp, stName);
      if (gd != Guid.Empty) {
        bNeedEmptyProgram = false;
        return gd;
      }

      // A failure while setting the bus task is swallowed, and the task is still created.
      try {
        SetBusTasInPLCSettingskIfNotSet(nProj, gdApp);
      } catch {
        // ignore, not fatal, user could configure it herself
      }

      Guid gdTask;
      bool bEmpty;
      if (HasMulticoreSupport(nProj, gdApp)) {
        gdTask = CreateCyclicTask(nProj, gdApp, stName, byPrio, taskInterval, out bEmpty);
      } else {
        gdTask = CreateFreeWheelingTask(nProj, gdApp, stName, byPrio, out bEmpty);
      }
      bNeedEmptyProgram = !bEmpty;
      return gdTask;
    }

    /// <summary>
    /// Changes the device only if its driver info is IDriverInfo5, BusCycleTaskGuid is still empty,
    /// and the device reports a non-empty bus task. A value already set is never overwritten.
    /// </summary>
    static void SetBusTasInPLCSettingskIfNotSet(int nProj, Guid gdApp) {
      var dev = OH.FindParentObjectOfType<IDeviceObject2>(nProj, gdApp);
      if (dev == null) {
        return;
      }
      IDriverInfo5 devInfo = dev.DriverInfo as IDriverInfo5;
      if (devInfo == null) {
        return;
      }
      if (devInfo.BusCycleTaskGuid != Guid.Empty) {
        return;
      }
      Guid gdBusTask = GetBusTask(dev); // may be empty
      if (gdBusTask == Guid.Empty) {
        return;
      }

      // set user configured value
      var devr = OH.ResolveW<IDeviceObject2>(OH.GetStub(nProj, dev.MetaObject.ObjectGuid));
      try {
        (devr.DriverInfo as IDriverInfo5).BusCycleTaskGuid = gdBusTask;
      } finally {
        APEnvironment.ObjectMgr.SetObject(devr.MetaObject, true, null);
      }
    }

    /// <summary>
    /// Calls the device function "GetBusTask" with an XML document whose root is an empty "Input"
    /// element. It parses the inner text of the returned root element as a guid, and
    /// XmlConvert.ToGuid throws on malformed text. Returns Guid.Empty when the device does not
    /// offer the function.
    /// </summary>
    public static Guid GetBusTask(IDeviceObject2 device) {
      var gen = device as IGenericInterfaceExtensionProvider;
      if (gen != null && gen.IsFunctionAvailable("GetBusTask")) {
        var xrefn = new System.Xml.XmlDocument();
        xrefn.AppendChild(xrefn.CreateElement("Input"));
        var xout = gen.CallFunction("GetBusTask", xrefn);
        string st = xout.DocumentElement.InnerText;
        return System.Xml.XmlConvert.ToGuid(st);
      } else {
        return Guid.Empty;
      }
    }

    /// <summary>
    /// Returns false as soon as the device, its target settings or the multicore setting is
    /// missing. Otherwise it returns the setting's boolean value for that target.
    /// </summary>
    public static bool HasMulticoreSupport(int nProj, Guid gdApp) {
      var dev = OH.FindParentObjectOfType<IDeviceObject5>(nProj, gdApp);
      if (dev == null) {
        return false;
      }
      IDeviceIdentification devId = dev.DeviceIdentificationNoSimulation;
      ITargetSettings ts = APEnvironment.TargetSettingsMgr.Settings.GetTargetSettingsById(devId);
      if (ts == null) {
        return false;
      }
      IRegisteredTargetSetting setting = LocalTargetSettings.SupportMulticore;
      if (setting == null) {
        return false;
      }
      return setting.GetBoolValue(ts);
    }

    public static Guid FindTaskByName(int nProj, Guid gdApp, string stTaskName) {
      return OH.FindObjByName<ITaskObject>(nProj, gdApp, stTaskName);
    }

    public static Guid CreateFreeWheelingTask(int nProj, Guid gdApp, string stName, byte byPrio, out bool bAllowEmpty) {
      return CreateTask(nProj, gdApp, stName,
        delegate(ITaskObject task) { 
          task.KindOf = KindOfTask.Freewheeling; 
          task.Priority = byPrio.ToString();
        }, out bAllowEmpty);
    }

    /// <summary>
    /// The interval becomes a millisecond literal. For example, 10 ms gives Interval "t#10ms" with
    /// IntervalUnit "ms".
    /// </summary>
    public static Guid CreateCyclicTask(int nProj, Guid gdApp, string stName, byte byPrio, TimeSpan taskInterval, out bool bAllowEmpty) {
      return CreateTask(nProj, gdApp, stName,
        delegate(ITaskObject task) { 
          task.KindOf = KindOfTask.Cyclic; 
          task.Priority = byPrio.ToString(); 
          task.Interval = TimespanToMsLiteral(taskInterval);
          task.IntervalUnit = "ms";
        }, out bAllowEmpty);
    }

    /// <summary>
    /// Throws if the application has no task configuration. configureTask runs before the task is
    /// added. bAllowEmpty is true only for tasks that implement ITaskObject6.
    /// </summary>
    public static Guid CreateTask(int nProj, Guid gdApp, string stName, Action<ITaskObject> configureTask, out bool bAllowEmpty) {
      Guid gdTaskConfig = FindTaskConfig(nProj, gdApp);
      if (Guid.Empty == gdTaskConfig) {
        throw new Exception("Task config not found");
      }
      ITaskObject task = APEnvironment.CreateTaskObject();
      configureTask(task);
      var mccTask = task as ITaskObject6;
      if (mccTask != null) {
        mccTask.AllowEmpty = true;
        bAllowEmpty = true;
      } else {
        bAllowEmpty = false;
      }
      return AddObj(nProj, stName, gdTaskConfig, task);
    }

    /// <summary>
    /// Looks only at direct children of the application and takes the first task configuration it
    /// finds. Returns Guid.Empty if there is none.
    /// </summary>
    public static Guid FindTaskConfig(int nProj, Guid gdApp) {
      IMetaObjectStub el = Fun.Find(
        mos => OH.HasObjType<ITaskConfigObject>(mos),
        OH.EnumChildren(OH.GetStub(nProj, gdApp)));
      return (el != null) ? el.ObjectGuid : Guid.Empty;
    }

    public static Guid CreateTaskConfig(int nProj, Guid gdApp) {
      return AddObj(nProj, "Task Configuration", gdApp, APEnvironment.CreateTaskConfigObject());
    }

    /// <summary>
    /// An empty task guid does nothing, so this can take the result of a failed lookup directly.
    /// </summary>
    public static void AddTaskCall(int nProj, Guid gdTask, string stCall) {
      if (Guid.Empty == gdTask) {
        return;
      }
      ITaskObject taskr = OH.ResolveW<ITaskObject>(OH.GetStub(nProj, gdTask));
      try {
        IPouObject pou = taskr.CreatePOU(stCall);
        taskr.POUs.Add(pou);
      } finally {
        APEnvironment.ObjectMgr.SetObject(taskr.MetaObject, true, null);
      }
    }
    #endregion TaskObject, TaskConfigObject

    #region PouObject, PLC, DUT...
    /// <summary>
    /// When a POU with that name already exists, stDecl and stImpl are ignored, bExists is true,
    /// and the existing guid is returned.
    /// </summary>
    public static Guid FindOrCreatePOU(int nProj, Guid gdParent, string stName, string stDecl, string stImpl, out bool bExists) {
      Guid gd = FindPOUByName(nProj, gdParent, stName);
      if (Guid.Empty != gd) {
        bExists = true;
        return gd;
      }
      bExists = false;
      return CreatePOU(nProj, gdParent, stName, stDecl, stImpl);
    }

    /// <summary>
    /// Matches names only among POU children directly under gdParent.
    /// </summary>
    static Guid FindPOUByName(int nProj, Guid gdParent, string stName) {
      IEnumerable<IMetaObjectStub> els_ = OH.EnumChildrenTS<IPOUObject>(OH.GetStub(nProj, gdParent));
      IMetaObjectStub moc = Fun.Find(mos_ => OH.HasName(stName, mos_), els_);
      if (moc == null) {
        return Guid.Empty;
      }
      return moc.ObjectGuid;
    }

    public static Guid CreatePOU(int nProj, Guid gdParent, string stName, string stDecl, string stImpl) {
      IPOUObject pou = CreatePOUObject(stDecl, stImpl);
      return AddObj(nProj, stName, gdParent, pou);
    }

    /// <summary>
    /// The declaration text goes into the POU interface, and the implementation becomes a new ST
    /// object holding stImpl.
    /// </summary>
    static IPOUObject CreatePOUObject(string stDecl, string stImpl) {
      var pou = APEnvironment.CreatePOUObject();
      SetVarDecl(pou.Interface, stDecl);
      var stImplRef = APEnvironment.CreateSTImplementationObject();
      pou.Implementation = stImplRef;
      stImplRef.TextDocument.Text = stImpl;
      return pou;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the interface is not text based.
    /// </summary>
    static void SetVarDecl(IVarDeclObject vdo, string stDecl) {
      ((ITextVarDeclObject)vdo).TextDocument.Text = stDecl;
    }
    #endregion PouObject, PLC, DUT...

    #region IObject
    /// <summary>
    /// Each added object gets a new random guid, so calling this twice creates two separate
    /// objects.
    /// </summary>
    public static Guid AddObj(int nProj, string stName, Guid gdParent, IObject o) {
      return APEnvironment.ObjectMgr.AddObject(nProj, gdParent, Guid.NewGuid(), o, stName, -1);
    }
    #endregion IObject

    #region TimeSpan
    /// <summary>
    /// The invariant culture keeps the digits free of any locale formatting. For example, 250 ms
    /// gives "t#250ms".
    /// </summary>
    public static string TimespanToMsLiteral(TimeSpan ts) {
      return string.Format(
        System.Globalization.NumberFormatInfo.InvariantInfo,
        "t#{0}ms",
        TimespanToMillis(ts));
    }
    #endregion TimeSpan

    /// <summary>
    /// Adds half a millisecond of ticks, then uses integer division. For example, 1.5 ms is 15000
    /// ticks; adding 5000 gives 20000, and 20000/10000 gives 2. For -1.5 ms, -15000 + 5000 =
    /// -10000, which gives -1.
    /// </summary>
    public static long TimespanToMillis(TimeSpan ts) {
      // to match the TimeSpan.FromMilliseconds() rounding behaviour in netstandard 2.0:
      // https://docs.microsoft.com/en-us/dotnet/api/system.timespan.frommilliseconds?view=netstandard-2.0#remarks
      return (ts.Ticks + (TimeSpan.TicksPerMillisecond / 2)) / TimeSpan.TicksPerMillisecond;
    }
  }
}
