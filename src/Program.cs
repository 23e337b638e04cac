/*
 * Starts the Windows Forms message loop with Form1 as the main window; the form's constructor
 * opens the serial port before the window appears.
 */
using System;
using System.Windows.Forms;

namespace DalleTo
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
