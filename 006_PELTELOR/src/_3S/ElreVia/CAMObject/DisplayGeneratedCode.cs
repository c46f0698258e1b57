/*
 * Provides a UI command that opens a dialog showing the declaration code generated for the CAM
 * object open in the active editor. GetCurrentCAMObject finds that object by going from the
 * frame's active view to its editor view, and then to the editor's object to read. Enabled and
 * IsVisible use it to offer the command only for a CAM object whose compile type is not
 * OpenCAMOnDevice. IsVisible also hides the command in context menus. ExecuteBatch reads the
 * declaration snippet from the object and shows it modally.
 */
using System;
using System.Collections.Generic;
using System.Text;
using _3S.ElreVia.Core.Commands;
using System.Drawing;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.SoftMotion;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Core.Messages;

#region Using Directives
namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{6A1E5D38-2D0D-4ed1-832E-E5CF622E38EB}")]
    [AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_display_generated_code.htm")]
    [AssociatedOnlineHelpTopic("core.CAMEditor.CAM.chm::/display_generated_code.htm")]
    public class DisplayGeneratedCode : IStandardCommand
    {
        #region ICommand Members
        public void AddedToUI()
        {
            
        }

        public void RemovedFromUI()
        {
           
        }

        public string[] BatchCommand
        {
            get
            {
                return null;
            }
        }

        public Guid Category
        {
            get
            {
                return new Guid("{D5742EFC-F5E7-4afa-80AA-70F0D0946949}");
            }
        }

        public string Description
        {
            get
            {
                return APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "DisplayGeneratedCode");
            }
        }

        public bool Enabled
        {
            get
            {
                IMetaObject camMetaObject = GetCurrentCAMObject();
                if (camMetaObject != null)
                {
                    CAMObject camObject = camMetaObject.Object as CAMObject;
                    // If the object to read is not a CAMObject, the command is disabled. This is
                    // the case for any other object type shown in an editor.
                    return camObject != null && camObject.Properties.CompileType != CAMCompileType.OpenCAMOnDevice;
                }

                return false;
            }
        }

        public void ExecuteBatch(string[] arguments)
        {
            CAMObject camObject = (GetCurrentCAMObject().Object as CAMObject);
            if (camObject != null)
            {
                List<Msg> allMessages = new List<Msg>();
                // The using block disposes the dialog once ShowDialog returns, so each execution
                // builds a new dialog. GetDeclarationSnippet may add messages to allMessages while
                // it produces the code.
                using (GeneratedCode code = new GeneratedCode(camObject.GetDeclarationSnippet(allMessages)))
                {
                    code.ShowDialog();
                }
            }
        }

        public Icon LargeIcon
        {
            get
            {
                // LargeIcon returns SmallIcon, which is null, so the command has no icon at either
                // size.
                return SmallIcon;
            }
        }

        public string Name
        {
            get
            {
                return APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "DisplayGeneratedCode");
            }
        }

        public Icon SmallIcon
        {
            get
            {
                return null;
            }
        }

        public string ToolTipText
        {
            get
            {
                return Name;
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            // Example: bContextMenu true gives false whatever Enabled is. With false, the result
            // equals Enabled.
            return !bContextMenu && Enabled;
        }

        #endregion

        #region ICreateBatch Members
        public string[] CreateBatchArguments()
        {
            // ExecuteBatch does not read its arguments, so an empty array is enough to replay the
            // command.
            return new string[] { };
        }
        #endregion
        private IMetaObject GetCurrentCAMObject()
        {
            // The lookup returns null if the active view is not an IEditorView or if its editor is
            // null.
            IView activeView = APEnvironment.Engine.Frame.ActiveView;
            if (activeView is IEditorView)
            {
                IEditorView editorView = activeView as IEditorView;
                if (editorView != null)
                {
                    IEditor camEditor = editorView.Editor;
                    if (camEditor != null)
                    {
                        return camEditor.GetObjectToRead();
                    }
                }
            }
            return null;
        }
  }
}
#endregion 
