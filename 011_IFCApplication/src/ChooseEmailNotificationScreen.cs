/*
 * A half-screen control declaring only a constructor and a Dispose override, both with empty
 * bodies.
 */
using System.Windows.Forms;


namespace IFCApplication
{
    public class ChooseEmailNotificationScreen : HalfScreenControl
    {
        public ChooseEmailNotificationScreen()
        {
        }

        protected override void Dispose(bool disposing)
        {
        }
    }
}
