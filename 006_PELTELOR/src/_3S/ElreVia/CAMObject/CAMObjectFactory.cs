/*
 * Registers the CAM object type with the host's object creation. It reports the CAMObject type,
 * its namespace GUID, localized name and description, icons and base name "Cam". It also supplies
 * a wizard page whose name text box serves as the object name control. Parent acceptance is
 * delegated to Common.AcceptsParentObject. Both Create overloads return a new CAMObject with
 * default state.
 */
#region Using Directives
using System;
using System.Windows.Forms;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using System.Drawing;

#endregion



namespace _3S.ElreVia.CAMObject
{
  /// <summary>Type factory for CAMTableObject</summary>  
  [TypeGuid("{A1BF52EE-F3B4-40ee-BD65-F314EDCC0066}")]
  public class CAMObjectFactory : IObjectFactory
  {
      /// <summary>
      /// The factory creates one page when it is constructed. WizardPage and ObjectNameControl both
      /// expose this same instance, the latter through its name text box.
      /// </summary>
      private CAMWizardPage _wizard = new CAMWizardPage();

    #region IObjectFactory Members

    public Type ObjectType
    {
      get { return typeof (CAMObject); }
    }

    public string Name
    {
      // The Name and Description properties both look up a key in the Strings resources through
      // the engine's resource manager, so the text follows the loaded resources.
      get { return APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamObjectName"); }
    }

    public string Description
    {
      get { return APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamObjectDescription"); }
    }

    public Type[] EmbeddedObjectTypes
    {
      get { return null; }
    }

    public Icon SmallIcon
    {
      get { return APEnvironment.Engine.ResourceManager.GetIcon(this.GetType(), "PELTELOR.ElreVia.CAMObject.Resources.CAMObjectSmall.ico"); }
    }

    public Icon LargeIcon
    {
      get { return APEnvironment.Engine.ResourceManager.GetIcon(this.GetType(), "PELTELOR.ElreVia.CAMObject.Resources.CAMObjectLarge.ico"); }
    }

    public string ObjectBaseName
    {
      get { return "Cam"; }
    }

    public Control WizardPage
    {
      get { return _wizard; }
    }

    public Control ObjectNameControl
    {
      get { return _wizard.NameControl; }
    }

    public Guid Namespace
    {
      get { return CAMObject.NamespaceGuid; }
    }

    public bool AcceptsParentObject(IObject parentObject)
    {
      return Common.AcceptsParentObject(parentObject);
    }

    /// <summary>
    /// The batch arguments are ignored, so a batch-created object is the same as one made by the
    /// parameterless overload.
    /// </summary>
    public IObject Create(string[] stBatchArguments)
    {
        return Create(); 
    }

    public IObject Create()
    {
      CAMObject actCamObject = new CAMObject();

      return actCamObject;
    }

    /// <summary>
    /// Nothing is done after creation.
    /// </summary>
    public void ObjectCreated(int nProjectHandle, Guid guidObject)
    {}

    #endregion
  }
}
