/*
 * Runs the main form on a single-threaded apartment thread until it closes.
 */
using System;
using System.Windows.Forms;

using RatelChangeRegion.Views;

namespace RatelChangeRegion
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
