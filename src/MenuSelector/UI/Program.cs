/*
 * Starts the Windows Forms message loop on MainForm and shows any exception that escapes it in a
 * message box.
 */
using System;
using System.Windows.Forms;

namespace Renreza.MenuSelector.UI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new MainForm());
            }
            catch (System.Exception ex)
            {
                // A missing inner exception formats as empty text, leaving only the message.
                MessageBox.Show(string.Format("{0}{1}", ex.Message, ex.InnerException));
            }
        }
    }
}
