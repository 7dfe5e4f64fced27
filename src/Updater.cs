using System.Diagnostics;
using System.IO;

namespace List_Janitor
{
    /// <summary>
    /// starts the program updater, when it is installed beside the program
    /// </summary>
    public class Updater
    {
        private readonly string _exeName;

        public Updater(string exeName)
        {
            _exeName = exeName;
        }

        /// <summary>
        /// Does nothing when the updater file is absent. Otherwise it passes the program's exe name
        /// as the updater's only argument.
        /// </summary>
        public void CheckUpdate()
        {
            string updater = Globals.GetAppDir(Globals.APP_UPDATER);
            if (File.Exists(updater))
            {
                Process.Start(updater, _exeName);
            }
        }
    }
}
