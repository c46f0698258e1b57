/*
 * Persistable object that holds an axis group's planning task name. The name is its only state: it
 * is serialized as "PlanningTaskName", copied deeply on duplication, and stored as "" by default.
 */
using System.Diagnostics;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
namespace _3S.ElreVia.AxisGroupObject {
  [TypeGuid("{1B01AC5F-F7EE-4D17-823A-AB7D923F4CDC}")]
  [StorageVersion("4.1.0.0")]
  [DebuggerDisplay("Tasks, PlanningTask={PlanningTaskName}")]
  class AxisGroupTasks : GenericObject2, IAxisGroupTasks {
    [DefaultSerialization("PlanningTaskName")]
    [DefaultDuplication(DuplicationMethod.Deep)]
    [StorageDefaultValue("")]
    [StorageVersion("4.1.0.0")]
    string m_stPlanningTaskName;

    public AxisGroupTasks() {
      m_stPlanningTaskName = "";
    }

    /// <summary>
    /// Rejects null but accepts an empty string. An empty string gives the same state as the
    /// default constructor.
    /// </summary>
    public AxisGroupTasks(string stPlanningTaskName) {
      if (stPlanningTaskName == null) {
        throw new System.ArgumentNullException("stPlanningTaskName");
      }
      m_stPlanningTaskName = stPlanningTaskName;
    }

    #region IAxisGroupTasks
    public string PlanningTaskName {
      get { return m_stPlanningTaskName; }
    }
    #endregion IAxisGroupTasks
  }
}
