using System;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.MobileUI
{
    /// <summary>
    /// Taps a control the way Windows Forms delivers a touch: MouseDown, Click, MouseUp.
    /// </summary>
    static class Touch
    {
        public static void Tap(Control control, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Call(control, "OnMouseDown", e);
            Call(control, "OnClick", EventArgs.Empty);
            Call(control, "OnMouseUp", e);
        }

        static void Call(Control control, string name, EventArgs e)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }
}
