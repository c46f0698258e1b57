// Stand-in for the host IDE platform: finds user-interface elements.
using System.Linq;
using System.Windows.Forms;

namespace _3S.ElreVia.Utilities
{
    public static class UIHelper
    {
        public static T GetFirstFocusedUiElement<T>() where T : class
        {
            // Without a window manager no form is active; the one that holds the focus then counts.
            Control control = Form.ActiveForm ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.ContainsFocus);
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
