/*
 * Runs the settings dialog as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace RapidSharePlus
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmConfig());
        }
    }
}
