using System;
using System.Windows.Forms;

namespace Alribex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 form = new Form1();
            // Under Mono, a change of ShowInTaskbar inside Load recreates the window and raises
            // Load a second time; set before the start, Form1_Load's same value changes nothing.
            form.ShowInTaskbar = false;
            Application.Run(form);
        }
    }
}
