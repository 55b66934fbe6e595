using System;
using System.Windows.Forms;

namespace Testing_KScroll
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Runs the launcher form until Application.Exit is called.
            Application.Run(new Main());
        }
    }
}
