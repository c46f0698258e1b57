// Stand-in for the host IDE platform: finds user-interface elements.
using System.Windows.Forms;

namespace _3S.ElreVia.Utilities
{
    public static class UIHelper
    {
        public static T GetFirstFocusedUiElement<T>() where T : class
        {
            Control control = Form.ActiveForm;
            while (control is ContainerControl container && container.ActiveControl != null)
            {
                control = container.ActiveControl;
            }

            for (; control != null; control = control.Parent)
            {
                if (control.Focused || control.ContainsFocus)
                {
                    if (control is T element)
                    {
                        return element;
                    }
                }
            }
            return null;
        }
    }
}
