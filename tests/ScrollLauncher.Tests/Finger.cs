using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share the one window system, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScrollLauncher.Tests
{
    /// <summary>
    /// Presses, moves and releases on a control through its protected handlers, as the window
    /// system does.
    /// </summary>
    static class Finger
    {
        static void Send(Control control, string handler, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0) });
        }

        public static void Tap(Control control, int y)
        {
            Send(control, "OnMouseDown", y);
            Send(control, "OnMouseUp", y);
        }

        public static void Drag(Control control, int fromY, int toY)
        {
            Send(control, "OnMouseDown", fromY);
            Send(control, "OnMouseMove", toY);
            Send(control, "OnMouseUp", toY);
        }
    }
}
