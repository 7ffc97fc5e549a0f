/*
 * Entry point that runs the main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace DCON_Utility
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
