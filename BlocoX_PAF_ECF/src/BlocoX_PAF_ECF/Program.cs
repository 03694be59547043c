/*
 * Starts the Windows Forms app with visual styles and GDI-based text rendering by default, then
 * runs FormMenu as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace BlocoX_PAF_ECF
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMenu());
        }
    }
}
