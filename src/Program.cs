/*
 * Starts the program: it turns on visual styles and GDI text rendering, sets English as the
 * language, stores the main window in Globals and runs it until it closes.
 */
using System;
using System.Windows.Forms;

namespace List_Janitor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Globals.Language = new Language(Language.Lang.en);
            Globals.Main = new Main();
            Application.Run(Globals.Main);
        }
    }
}
